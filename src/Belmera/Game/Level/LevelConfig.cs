/*
 * Asset listing a level's restricted tasks and its starting resources, which Level adds when it
 * wakes.
 */
using System.Collections.Generic;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using UnityEngine;

namespace Belmera.Game.Level
{
    public class LevelConfig : ScriptableObject
    {
        [SerializeField] private List<Task> _restrictedTasks;
        [SerializeField] private List<ResourceValue> _initialResources;

        public List<Task> RestrictedTasks => _restrictedTasks;

        public List<ResourceValue> InitialResources => _initialResources;
    }
}
