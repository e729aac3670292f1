/*
 * Event with a type but no target; MegaraLevel starts the level on it.
 */
using Belmera.Common.Events;

namespace Level
{
    public class StartGameButtonEvent : BaseEvent<StartGameButtonEventType, object>
    {
        public StartGameButtonEvent(StartGameButtonEventType eventType) : base(eventType, null)
        {
        }
    }
}
