/*
 * Carries a victim from a completed collection task to a landing point. When a TaskInQueueEvent
 * reports that collectVictimTask has completed, the task's target object becomes the victim. When
 * this object's runner later reports HasRun, the victim is moved to the object tagged
 * LandingPoint, set to RunToBase and released.
 */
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
    string LandingPointTag = "LandingPoint";
    [SerializeField] Task collectVictimTask;
    Transform landingPoint;
    GameObject victim;
    void OnEnable()
    {
        // An object with this tag must exist when the component is enabled, because its transform
        // is read straight away.
        landingPoint = GameObject.FindGameObjectWithTag(LandingPointTag).transform;
        SceneSingleton<EventManager>.Instance.AddEventListener<TaskInQueueEvent>(OnTaskEvent);
        SceneSingleton<EventManager>.Instance.AddEventListener<RunnerComponentEvent>(OnRunnerComponentEvent);
    }

    void OnRunnerComponentEvent(RunnerComponentEvent obj)
    {
        // HasRun events are ignored while no victim is held, and a second pickup before a drop-off
        // replaces the held victim.
        if (victim != null)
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
        victim = obj.Target.gameObject; 
    }

    void DropOff()
    {
        Debug.Log("DropOff");
        victim.transform.position = landingPoint.position;
        victim.GetComponent<LevelObject>().CurrentStateName = "RunToBase"; 
        victim = null;
    }
}
