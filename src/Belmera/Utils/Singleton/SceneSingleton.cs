/*
 * The last component to run Awake becomes Instance. OnDestroy clears Instance only while it still
 * points here, so destroying an older copy keeps the newer one.
 */
using UnityEngine;

namespace Belmera.Utils.Singleton
{
    public abstract class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
            {
                Instance = null;
            }
        }
    }
}
