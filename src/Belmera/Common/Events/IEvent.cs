namespace Belmera.Common.Events
{
    public interface IEvent
    {
    }
}
