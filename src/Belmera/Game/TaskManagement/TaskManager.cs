/*
 * Only a started level's object that has a WorkComponent, a current state and no queued task is
 * served. For such an object, the first affordable, unrestricted task is paid for at once and
 * queued. Each frame, and right after a click, an entry with no workers goes to the free worker
 * nearest one of the target's free waypoints. CancelTask removes the entry, stops its work and
 * drops its workers.
 */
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
    // Turns clicks on level objects into queued tasks, each given to the nearest free worker.
    public class TaskManager : SceneSingleton<TaskManager>
    {
        /// <summary>
        /// Entries stay here after assignment, and only CancelTask removes them, so a target takes
        /// no new task until its entry is cancelled.
        /// </summary>
        private readonly List<TaskInQueue> _queue = new List<TaskInQueue>();

        private void Start()
        {
            EventManager.Instance.AddEventListener<LevelMouseEvent>(OnLevelMouseEvent);
        }

        private void Update()
        {
            // Retries every frame, so a task that found no free worker gets one once a worker
            // frees up.
            AssignWaitingTasks();
        }

        protected override void OnDestroy()
        {
            EventManager.Instance?.RemoveEventListener<LevelMouseEvent>(OnLevelMouseEvent);
            base.OnDestroy();
        }

        public void CancelTask(TaskInQueue task)
        {
            // A null, unknown or already cancelled task does nothing, so cancelling twice has no
            // effect.
            if (task == null || !_queue.Remove(task))
            {
                return;
            }
            var work = task.Target.GetComponent<WorkComponent>();
            if (work.CurrentTask == task)
            {
                work.StopWork();
            }
            foreach (var worker in task.Workers)
            {
                worker.Drop();
            }
        }

        private void OnLevelMouseEvent(LevelMouseEvent e)
        {
            var target = e.Target;
            var level = Belmera.Game.Level.Level.Instance;
            if (!level.Started || target.CurrentState == null || target.GetComponent<WorkComponent>() == null
                || _queue.Exists(queued => queued.Target == target))
            {
                return;
            }

            // Takes the first task, in state order, that is affordable and not restricted by the
            // level config.
            var task = target.CurrentState.Tasks.Find(t => t.IsTaskAvailable(target) && !level.LevelConfig.RestrictedTasks.Contains(t));
            if (task == null)
            {
                return;
            }

            foreach (var cost in task.Cost)
            {
                // Pays by adding negated counts: a cost of 5 wood lowers wood by 5.
                level.ModifyResourceCount(new ResourceValue { Resource = cost.Resource, Count = -cost.Count });
            }
            _queue.Add(new TaskInQueue(task, target));
            AssignWaitingTasks();
        }

        private void AssignWaitingTasks()
        {
            // Iterates a copy, so the queue may change while the loop runs.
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
                    // Strict less-than keeps the first worker found on a tie, and a distance of
                    // float.MaxValue never wins, so a task with no reachable worker keeps waiting.
                    if (distance < bestDistance)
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
