using Belmera.Common;
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using Unity;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class HelicopterComponent: MonoBehaviour
{
    string DesantPointTag = "LandingPoint";
    [SerializeField] Task collectVictimTask;
    Transform desantPoint;
    GameObject victimPrefab;
    void OnEnable()
    {
        // Requires an object tagged "LandingPoint" in the scene, otherwise this throws.
        desantPoint = GameObject.FindGameObjectWithTag(DesantPointTag).transform;
        SceneSingleton<EventManager>.Instance.AddEventListener<TaskInQueueEvent>(OnTaskEvent);
        SceneSingleton<EventManager>.Instance.AddEventListener<RunnerComponentEvent>(OnRunnerComponentEvent);
    }

    void OnRunnerComponentEvent(RunnerComponentEvent obj)
    {
        // Drops off only if something was picked up and this helicopter's own runner has finished.
        if (victimPrefab != null)
            if (obj.EventSubtype == RunnerComponentEventType.HasRun)
            {
                if (obj.Target.gameObject == gameObject)
                {
                    DropOff();
                }
            }
    }

    void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<TaskInQueueEvent>(OnTaskEvent);
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<RunnerComponentEvent>(OnRunnerComponentEvent);
    }

    /// <summary>
    /// Picks up the object of the finished task that matches collectVictimTask.
    /// </summary>
    void OnTaskEvent(TaskInQueueEvent taskInQueueEvent)
    {
        if(taskInQueueEvent.EventSubtype == TaskManagerEventType.TaskCompleted)
            if (taskInQueueEvent.Target.Task == collectVictimTask)
            {
                PickUp(taskInQueueEvent.Target);
            }
    }
    
    void PickUp(TaskInQueue obj)
    {
        Debug.Log("PickUp");
        // Only one carried object is kept, so a second pickup before drop-off replaces the first.
        victimPrefab = obj.Target.gameObject; 
    }

    void DropOff()
    {
        Debug.Log("DropOff");
        victimPrefab.transform.position = desantPoint.position;
        victimPrefab.GetComponent<LevelObject>().CurrentStateName = "RunToBase"; 
        // Clearing this stops further runner events from dropping off again.
        victimPrefab = null;
    }
}
