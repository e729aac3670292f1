/*
 * When a level object enters this trigger, cancels every task its worker is on and switches it to
 * the "Canceled" state. Nothing happens while this object is in the configured disabled state, or
 * when the entering object is in "RunToBase".
 */
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using UnityEngine;

public class CancelTask : MonoBehaviour
{
    LevelObject levelObject;
    [SerializeField]
    string disabledState = "Disabled";
    bool isActive;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (GetComponent<LevelObject>()?.CurrentStateName == disabledState)
        {
            isActive = false;
            return;
        }
        levelObject = collision.gameObject.GetComponent<LevelObject>();
        var worker = collision.gameObject.GetComponent<WorkerComponent>();
        if (levelObject)
        {
            if (levelObject.CurrentStateName == "RunToBase")
            {
                return;
            }
            var currentTask = worker.CurrentTask;

            // Every WorkComponent in the scene is searched on each entry.
            var workComponents = FindObjectsOfType<Belmera.Game.LevelObject.Components.Work.WorkComponent>();
            foreach (var workComponent in workComponents)
            {
                // A work component matches when its task is the worker's current task or lists
                // this worker among its workers.
                if (workComponent.CurrentTask == currentTask || (workComponent.CurrentTask != null && workComponent.CurrentTask.Workers.Contains(worker)))
                {
                    SceneSingleton<TaskManager>.Instance.CancelTask(workComponent.CurrentTask);
                }
            }

            // The state is set after the tasks are cancelled.
            levelObject.CurrentStateName = "Canceled";

        }
    }
}
