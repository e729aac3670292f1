using Belmera.Common.Events;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Game.LevelObject.Components.Producer.ObjectProducer
{
    /// <summary>
    /// While the level runs, produces its product one production after another and adds it to the
    /// level.
    /// </summary>
    public class ObjectProducerComponent : MonoBehaviour
    {
        private const float Done = 0.9999f;

        [SerializeField] private ResourceValue _product;
        [SerializeField] private float _productionTime = 1;
        [SerializeField] private NavGraphPoint _outPosition;
        [SerializeField] private NavGraphPoint _basePosition;
        [SerializeField] private NavGraphPoint _productionPoint;

        private float _progress;
        private bool _starting;

        /// <summary>
        /// ProductionStarted while a production runs, DescribeEnd otherwise.
        /// </summary>
        public ObjectProducerEventType ProducerState { get; private set; } = ObjectProducerEventType.DescribeEnd;

        public NavGraphPoint OutPosition => _outPosition;

        public NavGraphPoint BasePosition => _basePosition;

        /// <summary>
        /// From 0 to 1 over the production time; set to 1 or more, the production ends at once (set
        /// while DescribeStart goes out, right after it).
        /// </summary>
        public float Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                if (ProducerState == ObjectProducerEventType.ProductionStarted && !_starting && value >= Done)
                {
                    EndProduction();
                }
            }
        }

        /// <summary>
        /// The point where the pallet stands; its first child carries the pallet's Animator.
        /// </summary>
        public NavGraphPoint GetProducrionPoint()
        {
            return _productionPoint;
        }

        private void Update()
        {
            var level = SceneSingleton<Belmera.Game.Level.Level>.Instance;
            if (level == null || !level.Started || level.Paused || level.Complete)
            {
                return;
            }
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
            _progress += _productionTime > 0 ? Time.deltaTime * speed / _productionTime : 1;
            Dispatch(ObjectProducerEventType.ProgressChanged);
            if (ProducerState == ObjectProducerEventType.ProductionStarted && _progress >= Done)
            {
                EndProduction();
            }
        }

        private void StartProduction()
        {
            _progress = 0;
            ProducerState = ObjectProducerEventType.ProductionStarted;
            _starting = true;
            Dispatch(ObjectProducerEventType.DescribeStart);
            _starting = false;
            if (ProducerState == ObjectProducerEventType.ProductionStarted && _progress >= Done)
            {
                EndProduction();
            }
        }

        private void EndProduction()
        {
            ProducerState = ObjectProducerEventType.DescribeEnd;
            _progress = 0;
            if (_product != null && _product.Resource != null)
            {
                SceneSingleton<Belmera.Game.Level.Level>.Instance.ModifyResourceCount(
                    new ResourceValue { Resource = _product.Resource, Count = _product.Count });
            }
            Dispatch(ObjectProducerEventType.DescribeEnd);
        }

        private void Dispatch(ObjectProducerEventType type)
        {
            EventManager.Instance?.DispatchEvent(new ObjectProducerEvent(type, this));
        }
    }
}
