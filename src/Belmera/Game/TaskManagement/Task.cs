/*
 * Task asset with an editor-set resource cost, duration and result-state name; IsTaskAvailable
 * checks the level's stock against each cost.
 */
using System.Collections.Generic;
using Belmera.Game.Resources;
using UnityEngine;

namespace Belmera.Game.TaskManagement
{
    public class Task : ScriptableObject
    {
        [SerializeField] private List<ResourceValue> _cost;
        [SerializeField] private float _duration;
        [SerializeField] private string _resultState;

        public List<ResourceValue> Cost => _cost;

        public float Duration => _duration;

        public string ResultState => _resultState;

        public bool IsTaskAvailable(Belmera.Game.LevelObject.LevelObject levelObject)
        {
            // True only if every cost is covered, with an equal count counting as covered; an
            // empty cost list is always available.
            return _cost.TrueForAll(cost => Belmera.Game.Level.Level.Instance.GetResourceCount(cost.Resource) >= cost.Count);
        }
    }
}
