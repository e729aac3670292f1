/*
 * Runs a repeating production cycle for a level object. While the level has started and the
 * object's state is one of the working states, each frame raises the progress by the frame time
 * over the production time, scaled by every active producer speed bonus. Reaching the end adds the
 * product to the level's resources, and the next working frame starts a new cycle. Each step is
 * announced as an ObjectProducerEvent, and setting Progress from outside can end a cycle early.
 */
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Producer.ObjectProducer
{
    public class ObjectProducerComponent : MonoBehaviour
    {
        /// <summary>
        /// Just under 1, so rounding still ends a cycle: forty steps of 0.025 can sum to slightly
        /// below 1.
        /// </summary>
        private const float Done = 0.9999f;

        [SerializeField] private ResourceValue _product;
        [SerializeField] private float _productionTime = 1;
        [SerializeField] private NavGraphPoint _outPosition;
        [SerializeField] private NavGraphPoint _basePosition;
        [SerializeField] private NavGraphPoint _productionPoint;
        [SerializeField] private List<string> _workingStates;

        private float _progress;
        private bool _starting;

        /// <summary>
        /// Starts as DescribeEnd, so the first working frame starts production.
        /// </summary>
        public ObjectProducerEventType ProducerState { get; private set; } = ObjectProducerEventType.DescribeEnd;

        public NavGraphPoint OutPosition => _outPosition;

        public NavGraphPoint BasePosition => _basePosition;

        // Set to 1, the production ends at once; set while DescribeStart goes out, right after it.
        public float Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                if (!_starting)
                {
                    EndIfDone();
                }
            }
        }

        public NavGraphPoint GetProductionPoint()
        {
            return _productionPoint;
        }

        private void Update()
        {
            var level = Belmera.Game.Level.Level.Instance;
            // In any other state of its object the progress stands still.
            if (!level.Started || !_workingStates.Contains(GetComponent<LevelObject>().CurrentStateName))
            {
                return;
            }
            // Starting may end the cycle at once if a listener set Progress to 1 during
            // DescribeStart; in that case this frame adds no progress.
            if (ProducerState != ObjectProducerEventType.ProductionStarted)
            {
                StartProduction();
                if (ProducerState != ObjectProducerEventType.ProductionStarted)
                {
                    return;
                }
            }

            float speed = 1;
            foreach (var bonus in level.GetBonuses<ResourceValueProducerSpeedBonus>())
            {
                speed *= bonus.Multiplier;
            }
            // With a 2 s production time, 0.05 s frames and no bonus, progress grows 0.025 a frame
            // and a cycle ends after 40 frames; a x2 bonus halves that to 20. A time of 0 or less
            // ends the cycle in one frame.
            _progress += _productionTime > 0 ? Time.deltaTime * speed / _productionTime : 1;
            Dispatch(ObjectProducerEventType.ProgressChanged);
            EndIfDone();
        }

        private void StartProduction()
        {
            _progress = 0;
            ProducerState = ObjectProducerEventType.ProductionStarted;
            // Holds off the end check inside Progress while DescribeStart is dispatched, so the
            // cycle is not ended in the middle of that dispatch; the check runs once afterwards.
            _starting = true;
            Dispatch(ObjectProducerEventType.DescribeStart);
            _starting = false;
            EndIfDone();
        }

        private void EndIfDone()
        {
            if (ProducerState == ObjectProducerEventType.ProductionStarted && _progress >= Done)
            {
                EndProduction();
            }
        }

        private void EndProduction()
        {
            // State and progress are reset before the resource and end events go out, so listeners
            // see a finished cycle.
            ProducerState = ObjectProducerEventType.DescribeEnd;
            _progress = 0;
            Belmera.Game.Level.Level.Instance.ModifyResourceCount(_product);
            Dispatch(ObjectProducerEventType.DescribeEnd);
        }

        private void Dispatch(ObjectProducerEventType type)
        {
            EventManager.Instance.DispatchEvent(new ObjectProducerEvent(type, this));
        }
    }
}
