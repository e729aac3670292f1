using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.Level;
using UnityEngine;

namespace Belmera.Game.LevelObject
{
    /// <summary>
    /// An object of the level with named states, each offering its tasks.
    /// </summary>
    public class LevelObject : MonoBehaviour
    {
        [SerializeField] private List<LevelObjectState> _states = new List<LevelObjectState>();
        [SerializeField] private string _initialState;

        private string _currentStateName;

        public LevelObjectState CurrentState { get; private set; }

        /// <summary>
        /// Setting another name switches the state (CurrentState is null when no state has that name)
        /// and dispatches one LevelObjectEvent(StateChanged); the same name changes nothing.
        /// </summary>
        public string CurrentStateName
        {
            get => _currentStateName;
            set
            {
                if (_currentStateName == value)
                {
                    return;
                }
                _currentStateName = value;
                CurrentState = _states.Find(state => state.Name == value);
                EventManager.Instance?.DispatchEvent(new LevelObjectEvent(LevelObjectEventType.StateChanged, this));
            }
        }

        /// <summary>
        /// Entered after every Awake, so listeners that subscribed there see it; a state set before
        /// Start is kept.
        /// </summary>
        private void Start()
        {
            if (_currentStateName == null)
            {
                CurrentStateName = _initialState;
            }
        }

        private void OnMouseDown()
        {
            EventManager.Instance?.DispatchEvent(new LevelMouseEvent(LevelMouseEventType.Clicked, this));
        }
    }
}
