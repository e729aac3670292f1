/*
 * Kinds of ResourceValueEvent: a change of current count and a change of need.
 */
namespace Belmera.Game.Resources
{
    public enum ResourceValueEventType
    {
        CURRENT_COUNT_CHANGED,
        NeedChange
    }
}
