/*
 * Adds one unit of the configured resource to the level the first time this object's WorkComponent
 * starts working. Start caches the component and listens for WorkComponentEvent. The handler
 * ignores other components, other subtypes and changes back to not started. After granting, the
 * component disables itself, and OnDisable then removes the listener, so the grant happens once.
 */
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class WorkTrigger : MonoBehaviour
{
    #region serialized fields

    [SerializeField]
    private Resource resource;

    #endregion

    #region Fields

    private WorkComponent workComponent;
    #endregion

    #region Unity methods

    private void Start()
    {
        workComponent = GetComponent<WorkComponent>();
        SceneSingleton<EventManager>.Instance.AddEventListener<WorkComponentEvent>(OnWorkComponentEvent);
    }

    private void OnWorkComponentEvent(WorkComponentEvent obj)
    {
        if (obj.Target != workComponent) return;

        if (obj.EventSubtype == WorkComponentEventType.WorkStartedChanged)
        {
            // Only the change to started grants the resource; a WorkStartedChanged event back to
            // not started is ignored.
            if (obj.Target.WorkStarted)
            {
                ResourceValue rValue = new ResourceValue();
                // The count of one and the serialized resource are wrapped in a ResourceValue for
                // the level's ModifyResourceCount.
                rValue.Count = 1;
                rValue.Resource = resource;
                SceneSingleton<Belmera.Game.Level.Level>.Instance.ModifyResourceCount(rValue);
                // Disabling runs OnDisable, which unsubscribes, so later work starts grant
                // nothing.
                this.enabled = false;
            }
        }
    }

    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<WorkComponentEvent>(OnWorkComponentEvent);
    }
    #endregion
}
