/*
 * One queued run of a Task on a target level object, with its assigned workers.
 * WorkerComponent.Assign fills Workers, and TaskManager treats a non-empty list as already
 * assigned.
 */
using System.Collections.Generic;
using Belmera.Game.LevelObject.Components.Worker;

namespace Belmera.Game.TaskManagement
{
    public class TaskInQueue
    {
        public TaskInQueue(Task task, Belmera.Game.LevelObject.LevelObject target)
        {
            Task = task;
            Target = target;
        }

        public Task Task { get; }

        // The clicked object issues the task on itself.
        public Belmera.Game.LevelObject.LevelObject Initiator => Target;

        public Belmera.Game.LevelObject.LevelObject Target { get; }

        public List<WorkerComponent> Workers { get; } = new List<WorkerComponent>();
    }
}
