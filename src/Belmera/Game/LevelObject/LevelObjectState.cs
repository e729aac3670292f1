/*
 * Serializable state of a level object: a name and the tasks it offers while in that state.
 */
using System;
using System.Collections.Generic;
using Belmera.Game.TaskManagement;

namespace Belmera.Game.LevelObject
{
    [Serializable]
    public class LevelObjectState
    {
        public string Name;

        public List<Task> Tasks = new List<Task>();
    }
}
