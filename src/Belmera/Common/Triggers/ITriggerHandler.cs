/*
 * Contract for trigger handlers that can be started and stopped.
 */
namespace Belmera.Common.Triggers
{
    public interface ITriggerHandler
    {
        void Start();

        void Stop();
    }
}
