// Stand-in for UnityEngine.Events' UnityEvent (the Unity engine is not part of this repo).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        // Kept outside the instance's fields: Instantiate copies fields, and the engine never copies runtime listeners.
        private static readonly ConditionalWeakTable<UnityEvent, List<UnityAction>> RuntimeListeners =
            new ConditionalWeakTable<UnityEvent, List<UnityAction>>();

        private List<UnityAction> Listeners => RuntimeListeners.GetOrCreateValue(this);

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Listeners.RemoveAll(listener => listener == call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction listener in Listeners.ToArray())
            {
                listener();
            }
        }
    }
}
