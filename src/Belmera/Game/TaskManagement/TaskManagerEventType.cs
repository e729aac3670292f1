/*
 * Kinds of TaskInQueueEvent; only TaskCompleted is defined.
 */
namespace Belmera.Game.TaskManagement
{
    public enum TaskManagerEventType
    {
        TaskCompleted
    }
}
