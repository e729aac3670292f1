using System.Collections.Generic;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.Level
{
    public class LevelConfig : ScriptableObject
    {
        [SerializeField] private List<Task> _restrictedTasks = new List<Task>();
        [SerializeField] private List<ResourceValue> _initialResources = new List<ResourceValue>();

        public List<Task> RestrictedTasks => _restrictedTasks;

        public List<ResourceValue> InitialResources => _initialResources;
    }
}
