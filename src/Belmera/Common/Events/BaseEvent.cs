/*
 * Base for all game events: a subtype saying what happened and the target it happened to, set by
 * subclasses or their constructors.
 */
namespace Belmera.Common.Events
{
    public abstract class BaseEvent<TSubtype, TTarget>
    {
        public TSubtype EventSubtype { get; protected set; }

        public TTarget Target { get; protected set; }

        protected BaseEvent()
        {
        }

        protected BaseEvent(TSubtype subtype, TTarget target)
        {
            EventSubtype = subtype;
            Target = target;
        }
    }
}
