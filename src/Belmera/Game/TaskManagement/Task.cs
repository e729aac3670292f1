using System.Collections.Generic;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Game.TaskManagement
{
    /// <summary>
    /// Work that a level object's state offers: it costs resources, lasts its duration and leaves the
    /// object in its result state.
    /// </summary>
    public class Task : ScriptableObject
    {
        [SerializeField] private List<ResourceValue> _cost = new List<ResourceValue>();
        [SerializeField] private float _duration;
        [SerializeField] private string _resultState;

        public List<ResourceValue> Cost => _cost;

        public float Duration => _duration;

        public string ResultState => _resultState;

        /// <summary>
        /// True when the level holds the count of every resource of the cost.
        /// </summary>
        public bool IsTaskAvailable(Belmera.Game.LevelObject.LevelObject levelObject)
        {
            var level = SceneSingleton<Belmera.Game.Level.Level>.Instance;
            if (level == null)
            {
                return false;
            }
            foreach (var cost in _cost)
            {
                if (level.GetResourceCount(cost.Resource) < cost.Count)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
