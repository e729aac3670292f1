// Stand-in for UnityEngine's Behaviour (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (this is MonoBehaviour mb)
                {
                    mb.RefreshEnabledState();
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }
}
