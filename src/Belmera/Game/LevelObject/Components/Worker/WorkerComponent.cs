/*
 * Sends a worker to a reserved waypoint of a task's WorkComponent and starts the work when its
 * RunnerComponent arrives. TaskManager calls Assign on free workers and Drop on cancel, and
 * CurrentTask is the state those calls share with the arrival callback.
 */
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.NavGraph;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Worker
{
    public class WorkerComponent : MonoBehaviour
    {
        public TaskInQueue CurrentTask { get; private set; }

        internal bool IsFree => CurrentTask == null && !Runner.IsRunning;

        internal NavGraphPoint CurrentPoint => Runner.CurrentPoint;

        private RunnerComponent Runner => GetComponent<RunnerComponent>();

        internal void Assign(TaskInQueue task, WorkComponent work, NavGraphPoint waypoint)
        {
            CurrentTask = task;
            task.Workers.Add(this);
            work.Reserve(task, waypoint);
            Runner.Run(waypoint, () =>
            {
                // Drop clears CurrentTask, so a worker that is dropped or reassigned before it
                // arrives never starts the old task's work.
                if (CurrentTask == task)
                {
                    work.StartWork();
                }
            });
        }

        internal void Drop()
        {
            CurrentTask = null;
            Runner.RunToBase();
        }
    }
}
