/*
 * Typed trigger asset storing how many events are needed and which subtype counts. Subclasses
 * decide through EventFitsConditions whether a given event counts for a handler.
 */
using Belmera.Common.Events;
using UnityEngine;

namespace Belmera.Common.Triggers
{
    public abstract class Trigger<TEvent, TSubtype, TTarget> : Trigger where TEvent : BaseEvent<TSubtype, TTarget>
    {
        [SerializeField] private int _neededCount;
        [SerializeField] private TSubtype _eventType;

        public int NeededCount => _neededCount;

        public TSubtype EventType => _eventType;

        public abstract bool EventFitsConditions(TEvent e, TriggerHandler<TEvent, TSubtype, TTarget> handler);
    }
}
