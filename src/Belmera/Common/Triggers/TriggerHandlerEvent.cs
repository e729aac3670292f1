/*
 * Event sent by a trigger handler, with the handler as its target and the action as its subtype.
 */
using Belmera.Common.Events;

namespace Belmera.Common.Triggers
{
    public class TriggerHandlerEvent : BaseEvent<TriggerHandlerEventType, ITriggerHandler>
    {
        public TriggerHandlerEvent(TriggerHandlerEventType type, ITriggerHandler handler) : base(type, handler)
        {
        }
    }
}
