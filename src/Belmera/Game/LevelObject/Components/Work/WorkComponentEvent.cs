/*
 * Event whose target is a WorkComponent, typed by a WorkComponentEventType.
 */
using Belmera.Common.Events;

namespace Belmera.Game.LevelObject.Components.Work
{
    public class WorkComponentEvent : BaseEvent<WorkComponentEventType, WorkComponent>
    {
        public WorkComponentEvent(WorkComponentEventType type, WorkComponent target) : base(type, target)
        {
        }
    }
}
