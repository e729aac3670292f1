using System;
using System.Collections.Generic;
using Belmera.Utils.Singleton;

namespace Belmera.Common.Events
{
    public class EventManager : SceneSingleton<EventManager>
    {
        private readonly Dictionary<Type, List<(Delegate Original, Action<IEvent> Invoke)>> _listeners =
            new Dictionary<Type, List<(Delegate Original, Action<IEvent> Invoke)>>();

        public void AddEventListener<T>(Action<T> listener) where T : IEvent
        {
            if (!_listeners.TryGetValue(typeof(T), out var list))
            {
                list = new List<(Delegate Original, Action<IEvent> Invoke)>();
                _listeners[typeof(T)] = list;
            }

            list.Add((listener, e => listener((T)e)));
        }

        public void RemoveEventListener<T>(Action<T> listener) where T : IEvent
        {
            if (_listeners.TryGetValue(typeof(T), out var list))
            {
                int index = list.FindIndex(l => l.Original.Equals(listener));
                if (index >= 0)
                {
                    list.RemoveAt(index);
                }
            }
        }

        public void DispatchEvent<T>(T e) where T : IEvent
        {
            if (!_listeners.TryGetValue(e.GetType(), out var list))
            {
                return;
            }

            foreach (var listener in list.ToArray())
            {
                listener.Invoke(e);
            }
        }
    }
}
