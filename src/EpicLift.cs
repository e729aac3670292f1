/*
 * Watches level objects until a set number of them are in their chosen states, then fires once: it
 * adds one unit of resourceForTrigger, moves epicLevelObject into its chosen state and stops
 * listening. Each state change anywhere in the level rechecks every target.
 */
using System.Collections.Generic;
using Belmera.Game.LevelObject;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class EpicLift : MonoBehaviour
{
    [System.Serializable]
    public struct ObjectState
    {
        public LevelObject TargetObject;
        public string TargetState;

        /// <summary>
        /// Compares the target's current state name with the chosen one.
        /// </summary>
        [HideInInspector] public bool IsRightState => TargetObject.CurrentStateName == TargetState;

        public void SetState()
        {
            TargetObject.CurrentStateName = TargetState;
        }
    }

    [SerializeField] private List<ObjectState> targets;
    /// <summary>
    /// The check needs exactly this many matches, not at least this many: with three targets and
    /// targetCount 2, it fires only while exactly two are matched.
    /// </summary>
    [SerializeField] private int targetCount;
    [SerializeField] private Resource resourceForTrigger;
    [SerializeField] private ObjectState epicLevelObject;

    private bool isActivated;

    void Start()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(LevelObjectEvent levelObjectEvent)
    {
        // Guards against events that arrive after activation, including the state change made by
        // epicLevelObject.SetState below.
        if (isActivated)
        {
            return;
        }

        if (levelObjectEvent.EventSubtype != LevelObjectEventType.StateChanged)
        {
            return;
        }

        int rightStates = 0;
        foreach (var item in targets)
        {
            if (item.IsRightState)
            {
                rightStates++;
            }
        }

        if (rightStates == targetCount)
        {
            isActivated = true;
            Debug.Log("Epic!");
            (SceneSingleton<Belmera.Game.Level.Level>.Instance as Level.MegaraLevel).AddResources(resourceForTrigger, 1);
            epicLevelObject.SetState();
            // Called directly to unsubscribe as soon as the lift has fired.
            OnDestroy();
        }
    }

    private void OnDestroy()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }
}
