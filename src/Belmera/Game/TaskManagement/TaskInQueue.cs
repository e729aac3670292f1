using System.Collections.Generic;
using Belmera.Game.LevelObject.Components.Worker;

namespace Belmera.Game.TaskManagement
{
    public class TaskInQueue
    {
        public TaskInQueue(Task task, Belmera.Game.LevelObject.LevelObject initiator, Belmera.Game.LevelObject.LevelObject target)
        {
            Task = task;
            Initiator = initiator;
            Target = target;
        }

        public Task Task { get; }

        public Belmera.Game.LevelObject.LevelObject Initiator { get; }

        public Belmera.Game.LevelObject.LevelObject Target { get; }

        public List<WorkerComponent> Workers { get; } = new List<WorkerComponent>();
    }
}
