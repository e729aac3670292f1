/*
 * Event whose target is a LevelObject, typed by LevelObjectEventType.
 */
using Belmera.Common.Events;

namespace Belmera.Game.LevelObject
{
    public class LevelObjectEvent : BaseEvent<LevelObjectEventType, LevelObject>
    {
        public LevelObjectEvent(LevelObjectEventType type, LevelObject target) : base(type, target)
        {
        }
    }
}
