/*
 * Counts events of one type and subtype that its trigger accepts, and sends StartHandle through
 * the event manager once the count reaches the needed number. Start subscribes to the event and
 * Stop unsubscribes.
 */
using System.Collections.Generic;
using Belmera.Common.Events;

namespace Belmera.Common.Triggers
{
    public class TriggerHandler<TEvent, TSubtype, TTarget> : ITriggerHandler where TEvent : BaseEvent<TSubtype, TTarget>
    {
        private readonly int _neededCount;
        private readonly TSubtype _eventType;
        private readonly Trigger<TEvent, TSubtype, TTarget> _trigger;
        private int _count;

        public TriggerHandler(int neededCount, TSubtype eventType, Trigger<TEvent, TSubtype, TTarget> trigger)
        {
            _neededCount = neededCount;
            _eventType = eventType;
            _trigger = trigger;
        }

        public void Start()
        {
            EventManager.Instance.AddEventListener<TEvent>(OnEvent);
            // With 0 needed it fires at once; the count only rises from 1 upward, so it never
            // equals 0 again and this is the only firing.
            if (_neededCount == 0)
            {
                StartHandle();
            }
        }

        public void Stop()
        {
            EventManager.Instance.RemoveEventListener<TEvent>(OnEvent);
        }

        private void OnEvent(TEvent e)
        {
            // The trigger's conditions are asked only for matching subtypes. Using == rather than
            // >= fires exactly once: with 3 needed, the third accepted event fires and later ones
            // pass by. Stop does not reset the count.
            if (EqualityComparer<TSubtype>.Default.Equals(e.EventSubtype, _eventType) && _trigger.EventFitsConditions(e, this)
                && ++_count == _neededCount)
            {
                StartHandle();
            }
        }

        private void StartHandle()
        {
            EventManager.Instance.DispatchEvent(new TriggerHandlerEvent(TriggerHandlerEventType.StartHandle, this));
        }
    }
}
