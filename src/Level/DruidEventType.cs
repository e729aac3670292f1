/*
 * Druid event kinds: processing, update and fire.
 */
namespace Level
{
    public enum DruidEventType { Processing, Update, Fire }
}
