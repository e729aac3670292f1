/*
 * Sets targetObject to the configured state when the watched task completes on this same
 * GameObject. Task events are received only while this component is enabled.
 */
using Belmera.Common.Events;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using UnityEngine;

public class SwitcherComponent : MonoBehaviour
{
    [Header("Отслеживаемая задача")]
    [SerializeField] private Task turnOff;
    [Header("Состояние, в которое нужно переключить объект")]
    [SerializeField] private string state = "Idle 2";
    [Header("Целевой объект")]
    [SerializeField] private Belmera.Game.LevelObject.LevelObject targetObject;

    private void OnEnable()
    {
        SceneSingleton<EventManager>.Instance.AddEventListener<TaskInQueueEvent>(OnTaskEvent);
    }
    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<TaskInQueueEvent>(OnTaskEvent);
    }

    private void OnTaskEvent(TaskInQueueEvent taskInQueueEvent)
    {
        // Only completions of the watched Task pass here. TurnOff then drops completions that
        // belong to other objects.
        if (taskInQueueEvent.EventSubtype == TaskManagerEventType.TaskCompleted && taskInQueueEvent.Target.Task == turnOff)
        {
            TurnOff(taskInQueueEvent.Target);
        }
    }
    
    private void TurnOff(TaskInQueue obj)
    {
        // Comparing with this GameObject lets several switchers watch the same Task, with each one
        // reacting only to its own object.
        if (obj.Target.gameObject == this.gameObject)
        {
            targetObject.CurrentStateName = state;
        }
    }
}
