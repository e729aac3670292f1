/*
 * Keeps a level object's named states and tracks the current one by name. Each state change and
 * each mouse click is announced through the event manager.
 */
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.Level;
using UnityEngine;

namespace Belmera.Game.LevelObject
{
    public class LevelObject : MonoBehaviour
    {
        [SerializeField] private List<LevelObjectState> _states;
        [SerializeField] private string _initialState;

        private string _currentStateName;

        public LevelObjectState CurrentState { get; private set; }

        public string CurrentStateName
        {
            get => _currentStateName;
            set
            {
                // Re-setting the same name sends no event.
                if (_currentStateName == value)
                {
                    return;
                }
                _currentStateName = value;
                // A name that matches no state leaves CurrentState null, yet the name is still
                // stored and the change announced.
                CurrentState = _states.Find(state => state.Name == value);
                EventManager.Instance.DispatchEvent(new LevelObjectEvent(LevelObjectEventType.StateChanged, this));
            }
        }

        // On its first frame, after every Start of the scene, so listeners that subscribed in Awake or Start
        // see it; a state set earlier stays.
        private void Update()
        {
            // A null name means no state has been set yet.
            if (_currentStateName == null)
            {
                CurrentStateName = _initialState;
            }
        }

        private void OnMouseDown()
        {
            EventManager.Instance.DispatchEvent(new LevelMouseEvent(LevelMouseEventType.Clicked, this));
        }
    }
}
