/*
 * Defines the three phase changes a BonusButton reports and the event that carries them, with the
 * affected Bonus as its target.
 */
using Belmera.Common.Events;
using Belmera.Game.Bonuses;

namespace Level.Bonuses
{
    public enum BonusButtonEventType 
    { 
        BonusActivated, BonusReady, BonusDeactivated 
    }

    public class BonusButtonEvent : BaseEvent<BonusButtonEventType, Bonus>
    {
        public BonusButtonEvent(BonusButtonEventType eventType, Bonus target)
        {
            EventSubtype = eventType;
            Target = target;
        }
    }
}
