/*
 * Copies state changes from this object's LevelObject onto a target LevelObject. When this object
 * enters a State1 listed in pairsStates, the target is switched to the paired State2. Events are
 * received only while this component is enabled.
 */
using System;
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using UnityEngine;

public class StateSwitcher : MonoBehaviour
{
    [Serializable]
    private struct StatePair{
    
        [Header("While state of this object equal:")]
        public string State1;
        [Header("target object will switch to:")]
        public string State2;
    }

    [Space]
    [Header("Переключает целевой объект в State2 тогда,\n когда текущий объект переходит в State1")]
    [SerializeField] private List<StatePair> pairsStates;

    [SerializeField] private LevelObject targetObject;
    private LevelObject levelObject;
    
    private void OnEnable()
    {
        // The LevelObject is cached so the event filter can compare by reference.
        levelObject = GetComponent<LevelObject>();
        
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        // Events for other objects and events that are not state changes are ignored.
        if (obj.Target != levelObject || obj.EventSubtype != LevelObjectEventType.StateChanged)
        {
            return;
        }
        
        foreach (var pair in pairsStates)
        {
            // The first matching pair wins. For example, with the pairs (Open, On) and (Open,
            // Off), entering Open sets the target to On, and the second pair is never used.
            if (pair.State1 == levelObject.CurrentStateName)
            {
                targetObject.CurrentStateName = pair.State2;
                break;
            }
        }
    }

    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }
}
