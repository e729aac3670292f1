using Belmera.Common.Events;
using Belmera.Game.Resources;

namespace Level
{
    /// <summary>
    /// Carries the resource that a task lacks.
    /// </summary>
    public class NoResourceEvent : BaseEvent<NoResourceEventType, Resource>
    {
        public NoResourceEvent(NoResourceEventType eventType, Resource target) : base(eventType, target)
        {
        }
    }
}
