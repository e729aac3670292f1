/*
 * Event about a level, such as its start, with the level itself as target.
 */
using Belmera.Common.Events;

namespace Belmera.Game.Level
{
    public class LevelEvent : BaseEvent<LevelEventType, Level>
    {
        public LevelEvent(LevelEventType type, Level level) : base(type, level)
        {
        }
    }
}
