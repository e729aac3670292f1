using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Work
{
    /// <summary>
    /// The work place of a level object: the waypoints where workers stand, and the progress of the
    /// task being worked on.
    /// </summary>
    public class WorkComponent : MonoBehaviour
    {
        private const float Done = 0.9999f;

        [SerializeField] private List<NavGraphPoint> _waypoints = new List<NavGraphPoint>();

        private readonly Dictionary<WorkerComponent, NavGraphPoint> _heldWaypoints = new Dictionary<WorkerComponent, NavGraphPoint>();
        private float _workProgress;
        private bool _dispatching;

        /// <summary>
        /// The task given to this work, from the moment a worker takes it until it ends.
        /// </summary>
        public TaskInQueue CurrentTask { get; private set; }

        public bool WorkStarted { get; private set; }

        /// <summary>
        /// From 0 to 1 over the task's duration; set to 1 or more, the work ends at once (set while
        /// the start event goes out, right after it).
        /// </summary>
        public float WorkProgress
        {
            get => _workProgress;
            set
            {
                _workProgress = value;
                if (WorkStarted && !_dispatching && value >= Done)
                {
                    EndWork();
                }
            }
        }

        /// <summary>
        /// The nearest waypoint that no worker holds, by path from the end points of the edges;
        /// (null, float.MaxValue) when none is reachable.
        /// </summary>
        public (NavGraphPoint, float) GetNearestFreeWaypointWithDistance(List<NavGraphEdge> edges, bool flag = false)
        {
            var distances = Belmera.Game.NavGraph.NavGraph.GetDistances(Belmera.Game.NavGraph.NavGraph.GetEndPoints(edges), null);
            NavGraphPoint nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (var waypoint in _waypoints)
            {
                if (waypoint != null && !_heldWaypoints.ContainsValue(waypoint)
                    && distances.TryGetValue(waypoint, out float distance) && distance < nearestDistance)
                {
                    nearest = waypoint;
                    nearestDistance = distance;
                }
            }
            return (nearest, nearestDistance);
        }

        internal void Reserve(TaskInQueue task, WorkerComponent worker, NavGraphPoint waypoint)
        {
            CurrentTask = task;
            _heldWaypoints[worker] = waypoint;
        }

        internal void Release(WorkerComponent worker)
        {
            _heldWaypoints.Remove(worker);
        }

        internal void StartWork()
        {
            _workProgress = 0;
            WorkStarted = true;
            _dispatching = true;
            Dispatch();
            _dispatching = false;
            if (WorkStarted && _workProgress >= Done)
            {
                EndWork();
            }
        }

        internal void StopWork()
        {
            CurrentTask = null;
            _workProgress = 0;
            if (WorkStarted)
            {
                WorkStarted = false;
                Dispatch();
            }
        }

        private void Update()
        {
            if (WorkStarted)
            {
                float duration = CurrentTask.Task.Duration;
                WorkProgress += duration > 0 ? Time.deltaTime / duration : 1;
            }
        }

        /// <summary>
        /// TaskCompleted, the target takes the result state, the work stops, the workers run back.
        /// </summary>
        private void EndWork()
        {
            var task = CurrentTask;
            _dispatching = true;
            EventManager.Instance?.DispatchEvent(new TaskInQueueEvent(TaskManagerEventType.TaskCompleted, task));
            _heldWaypoints.Clear();
            if (!string.IsNullOrEmpty(task.Task.ResultState))
            {
                task.Target.CurrentStateName = task.Task.ResultState;
            }
            _dispatching = false;
            if (CurrentTask != task)
            {
                return;
            }
            StopWork();
            TaskManager.Instance.CompleteTask(task);
        }

        private void Dispatch()
        {
            EventManager.Instance?.DispatchEvent(new WorkComponentEvent(WorkComponentEventType.WorkStartedChanged, this));
        }
    }
}
