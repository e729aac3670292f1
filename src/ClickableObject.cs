/*
 * Moves a level object from one named state to another when the player clicks it. Clicks are heard
 * through the scene's event manager and ignored before the level starts, for other objects, or
 * when the object is in any other state.
 */
using UnityEngine;
using Belmera.Utils.Singleton;
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.LevelObject;

public class ClickableObject : MonoBehaviour
{

    [SerializeField] private string clickableState;
    [SerializeField] private string targetState;

    private LevelObject _levelObject;

    void Start()
    {
        _levelObject = GetComponent<LevelObject>();
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelMouseEvent>(OnLevelMouseEventHandler);
    }

    private void OnLevelMouseEventHandler(LevelMouseEvent levelMouseEvent)
    {
        if (!SceneSingleton<Belmera.Game.Level.Level>.Instance.Started)
        {
            return;
        }

        if (levelMouseEvent.EventSubtype != LevelMouseEventType.Clicked)
        {
            return;
        }

        LevelObject levelObject = levelMouseEvent.Target as LevelObject;
        // The event reaches every ClickableObject, so only clicks on this object's own LevelObject
        // pass.
        if (levelObject == null || levelObject != _levelObject)
        {
            return;
        }

        // A click in any state other than clickableState does nothing, so a click after the change
        // does not repeat it.
        if (_levelObject.CurrentStateName == clickableState)
        {
            _levelObject.CurrentStateName = targetState;
        }
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelMouseEvent>(OnLevelMouseEventHandler);
    }
}
