/*
 * Event whose target is a ResourceValue, typed by ResourceValueEventType.
 */
using Belmera.Common.Events;

namespace Belmera.Game.Resources
{
    public class ResourceValueEvent : BaseEvent<ResourceValueEventType, ResourceValue>
    {
        public ResourceValueEvent(ResourceValueEventType type, ResourceValue value) : base(type, value)
        {
        }
    }
}
