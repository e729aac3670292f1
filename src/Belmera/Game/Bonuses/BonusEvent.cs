/*
 * Event telling that a bonus was activated or deactivated, with that bonus as its target.
 */
using Belmera.Common.Events;

namespace Belmera.Game.Bonuses
{
    public class BonusEvent : BaseEvent<BonusEventType, Bonus>
    {
        public BonusEvent(BonusEventType type, Bonus bonus) : base(type, bonus)
        {
        }
    }
}
