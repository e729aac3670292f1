/*
 * Tracks, from its LevelObject state, whether a goat may land on this point. On each
 * LevelObjectEvent for this object, IsFree becomes true only in Free or WaitWorker. Reaching
 * Occupied while a goat is registered sends that goat to Jump. SetGoat registers a landing goat
 * and marks the point Goated, or sends the goat on at once if the point is Occupied. SetFree turns
 * Goated back to Free and drops the goat.
 */
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using UnityEngine;

public class GoatPoint : MonoBehaviour
{
    public bool IsFree;
    private LevelObject levelObject;
    private LevelObject goat;

    private void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        if (levelObject == null)
            return;
        // Events for every level object arrive here, so only those targeting this point's object
        // are handled.
        if (obj.Target.GetInstanceID() != levelObject.GetInstanceID())
            return;
        IsFree = levelObject.CurrentStateName == "Free" || levelObject.CurrentStateName == "WaitWorker";
        if(levelObject.CurrentStateName == "Occupied" && goat)
        {
            goat.CurrentStateName = "Jump";
        }
    }

    public void SetGoat(LevelObject goat)
    {
        this.goat = goat;
        if (levelObject.CurrentStateName == "Free")
        {
            levelObject.CurrentStateName = "Goated";
        }
        else if(levelObject.CurrentStateName == "Occupied")
        {
            goat.CurrentStateName = "Jump";
        }
    }

    public void SetFree()
    {
        if (levelObject.CurrentStateName == "Goated")
        {
            levelObject.CurrentStateName = "Free";
            goat = null;
        }
    }
}
