/*
 * Event about a producer's cycle, carrying the step as its subtype and the producer as its target.
 */
using Belmera.Common.Events;

namespace Belmera.Game.LevelObject.Components.Producer.ObjectProducer
{
    public class ObjectProducerEvent : BaseEvent<ObjectProducerEventType, ObjectProducerComponent>
    {
        public ObjectProducerEvent(ObjectProducerEventType type, ObjectProducerComponent target) : base(type, target)
        {
        }
    }
}
