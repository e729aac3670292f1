/*
 * Moves its object along nav graph routes. Run asks NavGraph for a route from the last point
 * reached to a target. Each frame, Update walks that route at the agent's speed, and at the end
 * announces arrival and calls the given callback.
 */
using System;
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.NavGraph;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Runner
{
    public class RunnerComponent : MonoBehaviour
    {
        private const float ArrivalTolerance = 0.0001f;

        [SerializeField] private NavGraphPoint _basePoint;

        private NavGraphPoint _currentPoint;
        private List<NavGraphPoint> _route;
        private int _next;
        private Action _onArrived;

        /// <summary>
        /// Before any point is reached, the runner counts as standing on its base point.
        /// </summary>
        internal NavGraphPoint CurrentPoint => _currentPoint != null ? _currentPoint : _basePoint;

        internal bool IsRunning => _route != null;

        internal void Run(NavGraphPoint target, Action onArrived)
        {
            // Snaps to the current point only when idle, so a new route given mid-run keeps the
            // object where it is.
            if (!IsRunning)
            {
                transform.position = CurrentPoint.transform.position;
            }
            _route = Belmera.Game.NavGraph.NavGraph.GetRoute(CurrentPoint, target);
            _next = 0;
            _onArrived = onArrived;
        }

        internal void RunToBase()
        {
            Run(_basePoint, null);
        }

        private void Update()
        {
            if (!IsRunning)
            {
                return;
            }

            float step = GetComponent<NavGraphAgent>().Speed * Time.deltaTime;
            // One frame's step can pass several points. At speed 3.5 and 0.05 s a frame covers
            // 0.175 units, and what is left after each point is spent on the next.
            while (_next < _route.Count)
            {
                Vector3 position = _route[_next].transform.position;
                // The distance ignores z.
                float distance = Vector2.Distance(transform.position, position);
                if (distance > step + ArrivalTolerance)
                {
                    transform.position = Vector3.Lerp(transform.position, position, step / distance);
                    return;
                }
                transform.position = position;
                step -= distance;
                _currentPoint = _route[_next];
                _next++;
            }

            // Route and callback are cleared before the event and the call, so a callback that
            // calls Run again keeps its new route.
            var onArrived = _onArrived;
            _route = null;
            _onArrived = null;
            EventManager.Instance.DispatchEvent(new RunnerComponentEvent(RunnerComponentEventType.HasRun, this));
            onArrived?.Invoke();
        }
    }
}
