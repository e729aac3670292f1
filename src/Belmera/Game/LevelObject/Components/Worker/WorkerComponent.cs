using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.NavGraph;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Worker
{
    /// <summary>
    /// A unit that takes tasks: its RunnerComponent runs it to the work place and back to its base.
    /// </summary>
    public class WorkerComponent : MonoBehaviour
    {
        private WorkComponent _work;

        public TaskInQueue CurrentTask { get; private set; }

        internal bool IsFree => CurrentTask == null && !Runner.IsRunning;

        internal NavGraphPoint CurrentPoint => Runner.CurrentPoint;

        private RunnerComponent Runner => GetComponent<RunnerComponent>();

        internal void Assign(TaskInQueue task, WorkComponent work, NavGraphPoint waypoint)
        {
            CurrentTask = task;
            _work = work;
            task.Workers.Add(this);
            work.Reserve(task, this, waypoint);
            Runner.Run(waypoint, () =>
            {
                if (CurrentTask == task)
                {
                    work.StartWork();
                }
            });
        }

        /// <summary>
        /// Leaves the task and its waypoint, and runs back to the base point.
        /// </summary>
        internal void Drop()
        {
            CurrentTask = null;
            if (_work != null)
            {
                _work.Release(this);
                _work = null;
            }
            Runner.RunToBase();
        }
    }
}
