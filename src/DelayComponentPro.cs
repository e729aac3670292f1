/*
 * Applies timed state transitions to a level object. Each list entry moves the object from State1
 * to State2 after Delay scaled seconds. The first entry whose State1 is the new state and whose
 * delay is positive is used. A State2 of "Destroy" destroys this GameObject instead of setting a
 * state.
 */
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Обеспечивает паузу между состояниями
/// </summary>
public class DelayComponentPro : MonoBehaviour
{
    [SerializeField] private List<StateDelay> stateDelays;
    private string nextState;
    private LevelObject levelObject;

    /// <summary>
    /// Subscribes in OnEnable, so state changes before Start are seen too.
    /// </summary>
    private void OnEnable()
    {
        this.levelObject = GetComponent<LevelObject>();
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(Belmera.Game.LevelObject.LevelObjectEvent obj)
    {
        if (obj.Target == this.levelObject && obj.EventSubtype == Belmera.Game.LevelObject.LevelObjectEventType.StateChanged)
        {
            // A state change cancels any pending wait, so a stale target is never applied.
            this.StopAllCoroutines();
            // Order matters: with [A,1,B] and [A,3,C], entering A goes to B after 1 s and the
            // second entry is never used. Entries with a delay of 0 or less never fire.
            for (int i = 0; i < stateDelays.Count; ++i)
            {
                var stateDelay = stateDelays[i];
                if (stateDelay.State1 == levelObject.CurrentStateName && stateDelay.Delay > 0)
                {
                    this.nextState = stateDelay.State2;
                    StartCoroutine(WaitSec(stateDelay.Delay));
                    return;
                }
            }
        }
    }

    IEnumerator WaitSec(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log(levelObject.CurrentStateName + " => " + this.nextState, this.levelObject.gameObject);
        // "Destroy" acts as a reserved target name: no state is set, and destroying the object
        // also ends this coroutine and triggers OnDisable, which removes the listener.
        if (nextState == "Destroy")
        {
            Destroy(this.gameObject);
        }
        else
        {
            levelObject.CurrentStateName = this.nextState;
        }
    }

    /// <summary>
    /// Unsubscribed on disable and subscribed again on enable.
    /// </summary>
    private void OnDisable()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<Belmera.Game.LevelObject.LevelObjectEvent>(OnLevelObjectEvent);
    }

    [System.Serializable]
    struct StateDelay
    {
        [Header("While state of this object equal:")]
        public string State1;
        [Header("object will be paused on current state")]
        public float Delay;
        [Header("after that will be switched to:")]
        public string State2;
        /// <summary>
        /// Compares all three fields; the delays must match exactly.
        /// </summary>
        public static bool operator ==(StateDelay s1, StateDelay s2)
        {
            return s1.Delay == s2.Delay && s1.State1 == s2.State1 && s1.State2 == s2.State2;


        }
        public static bool operator !=(StateDelay s1, StateDelay s2)
        {
            return s1.Delay != s2.Delay || s1.State1 != s2.State1 || s1.State2 != s2.State2;
        }
    }
}
