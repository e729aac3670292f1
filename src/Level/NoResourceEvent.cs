/*
 * Event whose target is the lacking Resource; MegaraLevel dispatches it with NO_RESOURCE.
 */
using Belmera.Common.Events;
using Belmera.Game.Resources;

namespace Level
{
    public class NoResourceEvent : BaseEvent<NoResourceEventType, Resource>
    {
        public NoResourceEvent(NoResourceEventType eventType, Resource target) : base(eventType, target)
        {
        }
    }
}
