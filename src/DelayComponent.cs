/*
 * Pauses a level object between states. When the object changes to a state listed with a positive
 * delay, it waits that many scaled seconds and then switches to the state of the next list entry.
 * It subscribes on enable and unsubscribes on disable.
 */
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Обеспечивает паузу между состояниями
/// </summary>
public class DelayComponent : MonoBehaviour
{
    [SerializeField] private List<StateDelay> stateDelays;
    /// <summary>
    /// Set just before each wait starts; since earlier waits are stopped first, only one target is
    /// pending at a time.
    /// </summary>
    private string nextState;
    private LevelObject levelObject;

    private void OnEnable()
    {
        this.levelObject = GetComponent<LevelObject>();
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(Belmera.Game.LevelObject.LevelObjectEvent obj)
    {
        if (obj.Target == this.levelObject && obj.EventSubtype == Belmera.Game.LevelObject.LevelObjectEventType.StateChanged)
        {
            // A state change cancels any pending wait, so only the current state's transition is
            // queued.
            this.StopAllCoroutines();
            // The last entry is never matched as a source because it has no successor. Example:
            // [A/2, B/0, C/1] sends A to B after 2 s; B stays because its delay is 0; C is only
            // ever a target.
            for (int i = 0; i < stateDelays.Count - 1; ++i)
            {
                var stateDelay = stateDelays[i];
                // The first matching entry wins; later entries for the same state are never used.
                if (stateDelay.State == levelObject.CurrentStateName && stateDelay.Delay > 0)
                {
                    this.nextState = stateDelays[i + 1].State;
                    StartCoroutine(WaitSec(stateDelay.Delay));
                    return;
                }
            }
        }
    }

    IEnumerator WaitSec(float delay)
    {
        // Scaled time, so the wait stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(delay);
        Debug.Log(levelObject.CurrentStateName + " => " + this.nextState, this.levelObject.gameObject);
        levelObject.CurrentStateName = this.nextState;
    }

    private void OnDisable()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }

    [System.Serializable]
    struct StateDelay
    {
        [Header("While state of this object equal:")]
        public string State;
        [Header("object will be paused on current state")]
        public float Delay;
        /// <summary>
        /// Compares fields only; the float delays must match exactly.
        /// </summary>
        public static bool operator ==(StateDelay s1, StateDelay s2)
        {
            return s1.Delay == s2.Delay && s1.State == s2.State;


        }
        public static bool operator !=(StateDelay s1, StateDelay s2)
        {
            return s1.Delay != s2.Delay || s1.State != s2.State;
        }
    }
}
