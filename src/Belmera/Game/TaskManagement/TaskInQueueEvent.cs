/*
 * Event whose target is a TaskInQueue, typed by TaskManagerEventType.
 */
using Belmera.Common.Events;

namespace Belmera.Game.TaskManagement
{
    public class TaskInQueueEvent : BaseEvent<TaskManagerEventType, TaskInQueue>
    {
        public TaskInQueueEvent(TaskManagerEventType type, TaskInQueue target) : base(type, target)
        {
        }
    }
}
