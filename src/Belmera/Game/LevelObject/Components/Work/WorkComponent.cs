/*
 * Runs the work of one queued task on a level object. Reserve records the task and the waypoint
 * its worker holds, and StartWork resets progress and announces the start. Update then advances
 * progress by frame time over the task's duration. At the threshold, EndWork announces completion,
 * frees the waypoint, moves the target to the task's result state and cancels the task out of the
 * queue. While events go out, _dispatching defers the completion check so that listeners cannot
 * end the work mid-dispatch.
 */
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.NavGraph;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Work
{
    public class WorkComponent : MonoBehaviour
    {
        /// <summary>
        /// Progress summed from frame steps counts as finished here even if float rounding leaves
        /// it just under 1.
        /// </summary>
        private const float Done = 0.9999f;

        [SerializeField] private List<NavGraphPoint> _waypoints;

        // The task manager queues one task per object and gives it one worker, so one waypoint is held.
        private NavGraphPoint _heldWaypoint;
        private float _workProgress;
        private bool _dispatching;

        public TaskInQueue CurrentTask { get; private set; }

        public bool WorkStarted { get; private set; }

        // Set to 1, the work ends at once; set while the start event goes out, right after it.
        public float WorkProgress
        {
            set
            {
                _workProgress = value;
                if (!_dispatching)
                {
                    EndIfDone();
                }
            }
        }

        /// <summary>
        /// Returns the closest of this object's waypoints that is reachable from the given edges
        /// and not held, or (null, float.MaxValue) if there is none.
        /// </summary>
        public (NavGraphPoint, float) GetNearestFreeWaypointWithDistance(List<NavGraphPoint> edges, bool flag = false)
        {
            var distances = Belmera.Game.NavGraph.NavGraph.GetDistances(edges, null);
            NavGraphPoint nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (var waypoint in _waypoints)
            {
                // Waypoints absent from the distance map are unreachable; the strict comparison
                // keeps the earlier waypoint on a tie.
                if (waypoint != _heldWaypoint && distances.TryGetValue(waypoint, out float distance) && distance < nearestDistance)
                {
                    nearest = waypoint;
                    nearestDistance = distance;
                }
            }
            return (nearest, nearestDistance);
        }

        internal void Reserve(TaskInQueue task, NavGraphPoint waypoint)
        {
            CurrentTask = task;
            _heldWaypoint = waypoint;
        }

        internal void StartWork()
        {
            _workProgress = 0;
            WorkStarted = true;
            _dispatching = true;
            Dispatch();
            _dispatching = false;
            EndIfDone();
        }

        internal void StopWork()
        {
            CurrentTask = null;
            _heldWaypoint = null;
            _workProgress = 0;
            // Stopping a reservation whose work never started sends no change event.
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
                // With a duration of 2 and 0.5 s frames, progress goes 0.25, 0.5, 0.75, 1 and the
                // work ends on the fourth frame; a zero or negative duration adds 1 and ends on
                // the first frame.
                WorkProgress = _workProgress + (duration > 0 ? Time.deltaTime / duration : 1);
            }
        }

        private void EndIfDone()
        {
            if (WorkStarted && _workProgress >= Done)
            {
                EndWork();
            }
        }

        private void EndWork()
        {
            var task = CurrentTask;
            _dispatching = true;
            EventManager.Instance.DispatchEvent(new TaskInQueueEvent(TaskManagerEventType.TaskCompleted, task));
            // Freed before the state change, so its listeners see the waypoint free for the next task.
            _heldWaypoint = null;
            if (!string.IsNullOrEmpty(task.Task.ResultState))
            {
                task.Target.CurrentStateName = task.Task.ResultState;
            }
            _dispatching = false;
            // Listeners to the events above may already have stopped or replaced this task, so it
            // is cancelled only if it is still current.
            if (CurrentTask == task)
            {
                // The task leaves the queue as a cancelled one does: the work stops, the workers run back.
                TaskManager.Instance.CancelTask(task);
            }
        }

        private void Dispatch()
        {
            EventManager.Instance.DispatchEvent(new WorkComponentEvent(WorkComponentEventType.WorkStartedChanged, this));
        }
    }
}
