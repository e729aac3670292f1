using System;
using System.Collections.Generic;
using Belmera.Utils.Singleton;

namespace Belmera.Common.Events
{
    public class EventManager : SceneSingleton<EventManager>
    {
        // One multicast delegate per event type: being immutable, it lets listeners add, remove and
        // dispatch while a dispatch runs.
        private readonly Dictionary<Type, Delegate> _listeners = new Dictionary<Type, Delegate>();

        public void AddEventListener<T>(Action<T> listener)
        {
            _listeners[typeof(T)] = Delegate.Combine(_listeners.GetValueOrDefault(typeof(T)), listener);
        }

        public void RemoveEventListener<T>(Action<T> listener)
        {
            _listeners[typeof(T)] = Delegate.Remove(_listeners.GetValueOrDefault(typeof(T)), listener);
        }

        public void DispatchEvent<T>(T e)
        {
            (_listeners.GetValueOrDefault(typeof(T)) as Action<T>)?.Invoke(e);
        }
    }
}
