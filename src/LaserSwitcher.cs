/*
 * Maps its LevelObject's state to one gem of a LaserController: state1 means off, state2 means on,
 * and any other state leaves the gem as it was. Checked at Start and on each StateChanged event
 * for this object.
 */
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using UnityEngine;

public class LaserSwitcher : MonoBehaviour
{
    [SerializeField]
    private LaserGem gem;

    [Header("Disabled state")]
    [SerializeField]
    private string state1;

    [Header("Enabled state")]
    [SerializeField]
    private string state2;

    [SerializeField]
    private LaserController controller;

    private LevelObject levelObject;

    private void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();

        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void Start()
    {
        CheckState();
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        // Compared by reference, so only events for this object's own LevelObject count.
        if (obj.Target == levelObject)
        {
            if (obj.EventSubtype == LevelObjectEventType.StateChanged)
            {
                CheckState();
            }
        }
    }
    
    private void CheckState()
    {
        var objState = levelObject.CurrentStateName;

	    if (objState == state1  || objState==state2)
        {
            controller.SetGemState(gem, objState==state2);
        }
    }

    void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }
}
