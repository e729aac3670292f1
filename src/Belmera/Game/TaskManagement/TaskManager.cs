using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;

namespace Belmera.Game.TaskManagement
{
    /// <summary>
    /// Turns clicks on level objects into queued tasks and gives each queued task to a free worker.
    /// </summary>
    public class TaskManager : SceneSingleton<TaskManager>
    {
        private readonly List<TaskInQueue> _queue = new List<TaskInQueue>();

        private void Start()
        {
            EventManager.Instance.AddEventListener<LevelMouseEvent>(OnLevelMouseEvent);
        }

        private void Update()
        {
            AssignWaitingTasks();
        }

        protected override void OnDestroy()
        {
            EventManager.Instance?.RemoveEventListener<LevelMouseEvent>(OnLevelMouseEvent);
            base.OnDestroy();
        }

        /// <summary>
        /// The task leaves the queue, and its work and workers drop it; null does nothing.
        /// </summary>
        public void CancelTask(TaskInQueue task)
        {
            if (task == null || !_queue.Remove(task))
            {
                return;
            }
            var work = task.Target.GetComponent<WorkComponent>();
            if (work != null && work.CurrentTask == task)
            {
                work.StopWork();
            }
            foreach (var worker in task.Workers)
            {
                worker.Drop();
            }
        }

        internal void CompleteTask(TaskInQueue task)
        {
            _queue.Remove(task);
            foreach (var worker in task.Workers)
            {
                worker.Drop();
            }
        }

        /// <summary>
        /// A click on an object without a queued task: its current state's first available task (not
        /// restricted on the level) is paid for and queued.
        /// </summary>
        private void OnLevelMouseEvent(LevelMouseEvent e)
        {
            var target = e.Target;
            if (e.EventSubtype != LevelMouseEventType.Clicked || target == null || target.CurrentState == null
                || target.GetComponent<WorkComponent>() == null || _queue.Exists(queued => queued.Target == target))
            {
                return;
            }

            var level = SceneSingleton<Belmera.Game.Level.Level>.Instance;
            var restricted = level != null && level.LevelConfig != null ? level.LevelConfig.RestrictedTasks : null;
            var task = target.CurrentState.Tasks.Find(t => t != null && t.IsTaskAvailable(target)
                && (restricted == null || !restricted.Contains(t)));
            if (task == null)
            {
                return;
            }

            foreach (var cost in task.Cost)
            {
                level.ModifyResourceCount(new ResourceValue { Resource = cost.Resource, Count = -cost.Count });
            }
            _queue.Add(new TaskInQueue(task, target, target));
            AssignWaitingTasks();
        }

        /// <summary>
        /// Each queued task without workers goes to the free worker nearest to a free waypoint of its
        /// target's work; with none, it waits.
        /// </summary>
        private void AssignWaitingTasks()
        {
            foreach (var task in _queue.ToArray())
            {
                if (task.Workers.Count > 0)
                {
                    continue;
                }
                var work = task.Target.GetComponent<WorkComponent>();
                WorkerComponent bestWorker = null;
                NavGraphPoint bestWaypoint = null;
                float bestDistance = float.MaxValue;
                foreach (var worker in FindObjectsOfType<WorkerComponent>())
                {
                    if (!worker.IsFree)
                    {
                        continue;
                    }
                    var (waypoint, distance) = work.GetNearestFreeWaypointWithDistance(worker.CurrentPoint.AffectedEdges);
                    if (waypoint != null && distance < bestDistance)
                    {
                        bestWorker = worker;
                        bestWaypoint = waypoint;
                        bestDistance = distance;
                    }
                }
                if (bestWorker != null)
                {
                    bestWorker.Assign(task, work, bestWaypoint);
                }
            }
        }
    }
}
