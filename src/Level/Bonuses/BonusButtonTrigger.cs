/*
 * Connects bonus button events to the trigger system: the asset creates a handler from its needed
 * count and event type, and it accepts an event only when the event's bonus appears in the
 * configured list.
 */
using Belmera.Common.Triggers;
using Belmera.Game.Bonuses;
using System.Collections.Generic;
using UnityEngine;

namespace Level.Bonuses
{
    /// <summary>
    /// Adds nothing to its base and only fixes the generic types.
    /// </summary>
    public class BonusButtonTriggerHandler : TriggerHandler<BonusButtonEvent, BonusButtonEventType, Bonus>
    {
        public BonusButtonTriggerHandler(int neededCount, BonusButtonEventType eventType, Trigger<BonusButtonEvent, BonusButtonEventType, Bonus> trigger) : base(neededCount, eventType, trigger)
        {
        }
    }

    [CreateAssetMenu(menuName = "EmergencyCrew/Trigger/Bonus trigger", fileName = "BonusTrigger")]
    public class BonusButtonTrigger : Trigger<BonusButtonEvent, BonusButtonEventType, Bonus>
    {
        [SerializeField]
        private List<Bonus> _possibleBonuses;

        public override ITriggerHandler GetHandler()
        {
            return new BonusButtonTriggerHandler(NeededCount, EventType, this);
        }

        public override bool EventFitsConditions(BonusButtonEvent triggerEvent, TriggerHandler<BonusButtonEvent, BonusButtonEventType, Bonus> triggerHandler)
        {
            return ContainsBonus(triggerEvent.Target);
        }

        public bool ContainsBonus(Bonus bonus)
        {
            // An empty list accepts every bonus.
            return _possibleBonuses.Count == 0 || _possibleBonuses.Contains(bonus);
        }
    }
}
