/*
 * Actions a trigger handler reports; the only one is the start of handling.
 */
namespace Belmera.Common.Triggers
{
    public enum TriggerHandlerEventType
    {
        StartHandle
    }
}
