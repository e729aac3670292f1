/*
 * Event about a mouse action on a level object, carrying that object as its target.
 */
using Belmera.Common.Events;

namespace Belmera.Game.Level
{
    public class LevelMouseEvent : BaseEvent<LevelMouseEventType, Belmera.Game.LevelObject.LevelObject>
    {
        public LevelMouseEvent(LevelMouseEventType type, Belmera.Game.LevelObject.LevelObject levelObject) : base(type, levelObject)
        {
        }
    }
}
