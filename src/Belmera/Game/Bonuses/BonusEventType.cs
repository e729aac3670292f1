/*
 * Bonus steps: activated, and deactivated once its time runs out.
 */
namespace Belmera.Game.Bonuses
{
    public enum BonusEventType
    {
        Activated,
        Deactivated
    }
}
