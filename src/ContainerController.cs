/*
 * Restores containers when a chosen bonus activates. On the first enable, it clones each listed
 * container and keeps the clone inactive as a template. When the configured bonus reports
 * Activated, each container that has been destroyed is rebuilt from its template and shown, and
 * each remaining container is set back to the initial state. The listener is added on each enable
 * and removed on each disable.
 */
using Belmera.Game.Bonuses;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using System.Collections.Generic;
using UnityEngine;

public class ContainerController : MonoBehaviour
{
    [Header ("Список всех возобновляемых контейнеров на сцене")]
    [SerializeField] private List<GameObject> containers;
    [Header ("Бонус, который возобновляет контейнеры")]
    [SerializeField] private Bonus bonus;
    [Header ("Дефолтное состояние контейнера")]
    [SerializeField] private string initialState = "Initial";
    /// <summary>
    /// Template at index i belongs to containers[i]; the two lists must keep the same order and
    /// length.
    /// </summary>
    private List<GameObject> containersCache;
    
    private void OnEnable() 
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.Bonuses.BonusEvent> (OnBonusActivate);

        // The copies are made on the first enable only; later enables keep them.
        if (this.containersCache != null)
        {
            return;
        }
        this.containersCache = new List<GameObject>();
        foreach (var container in containers)
        {
            var containerCopy =  Instantiate(container);
            containerCopy.SetActive(false);
            this.containersCache.Add(containerCopy);
        }
    }

    private void OnDisable()
    {
        // Any exception thrown while removing the listener is swallowed, so disabling does not
        // fail because of it.
        try
        {
            SceneSingleton<Belmera.Common.Events.EventManager>.Instance.RemoveEventListener<Belmera.Game.Bonuses.BonusEvent> (OnBonusActivate); 
        }
        catch (System.Exception ex)
        {
            
        }
    }
    
    private void OnBonusActivate (Belmera.Game.Bonuses.BonusEvent obj)
    {
        if (obj.EventSubtype == BonusEventType.Activated && obj.Target == this.bonus)
        {
            RefreshContainers();
        }
    }
    
    private void RefreshContainers()
    {
        for (int i = 0; i < containers.Count; ++i)
        {
            var container = this.containers[i];
            // A destroyed Unity object compares equal to null, so this branch rebuilds containers
            // that were destroyed.
            if (container == null)
            {
                // A new copy of the template is made, so the template stays cached and inactive
                // for later refreshes.
                this.containers[i] = Instantiate(this.containersCache[i]);
                this.containers[i].SetActive(true);
            }
            else 
            {
                var containerLogic = container.GetComponent<LevelObject>();
                // Requires a LevelObject on each surviving container.
                containerLogic.CurrentStateName = this.initialState;
            }
        }
    }
}
