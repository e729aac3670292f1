/*
 * Event kinds for lacking a resource and for stopping a blink.
 */
namespace Level
{
    public enum NoResourceEventType { NO_RESOURCE, STOP_BLINK }
}
