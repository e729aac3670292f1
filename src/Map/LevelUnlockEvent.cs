using Belmera.Common.Events;

namespace Map
{
    /// <summary>
    /// Carries the scene name of the level that was unlocked.
    /// </summary>
    public class LevelUnlockEvent : BaseEvent<LevelUnlockEventType, string>
    {
        public LevelUnlockEvent(LevelUnlockEventType eventType, string levelScene) : base(eventType, levelScene)
        {
        }
    }
}
