/*
 * Whenever this object's LevelObject changes into the Final state, spawns every configured prefab
 * at its spawn point with a particle effect, and can force each spawned object into a given state.
 * The listener lives from OnEnable to OnDisable. Each entry into Final spawns again, so a box that
 * reaches Final twice spawns twice.
 */
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MoneyBox : MonoBehaviour
{
    [SerializeField] private List<SpawnablePrefab> spawnablePrefabs;
    [SerializeField] private GameObject particles;
    private LevelObject levelObject;
    void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();
        SceneSingleton<EventManager>.Instance.AddEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(Belmera.Game.LevelObject.LevelObjectEvent obj)
    {
        if (obj.Target == levelObject)
        {
            switch (obj.EventSubtype)
            {
                case Belmera.Game.LevelObject.LevelObjectEventType.StateChanged:
                     if(levelObject.CurrentStateName == "Final")
                    {
                        SpawnPrefabs();
                    }
                    break;
            }
        }
    }

    private void SpawnPrefabs()
    {
        foreach (var spawnable in spawnablePrefabs)
        {
            var lo = Instantiate(spawnable.Prefab, spawnable.SpawnPoint.position, Unity.Mathematics.quaternion.identity)
                .GetComponent<Belmera.Game.LevelObject.LevelObject>();
            // The new object has no parent, so its localPosition equals its world position.
            Instantiate(particles, lo.transform.localPosition, Quaternion.identity);
            // An empty State leaves the prefab's own starting state.
            if (!string.IsNullOrEmpty(spawnable.State))
            {
                lo.CurrentStateName = spawnable.State;
            }
        }
    }

    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }
}

/// <summary>
/// One spawn entry set in the inspector: what to create, where to place it, and an optional state
/// name.
/// </summary>
[System.Serializable]
public class SpawnablePrefab
{
    public GameObject Prefab;
    public Transform SpawnPoint;
    public string State;
}
