// Stand-in for UnityEngine.UI's ScrollRect (the Unity UI package is not part of this repo).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private Vector2 _normalizedPosition;

        public Vector2 normalizedPosition
        {
            get => _normalizedPosition;
            set => _normalizedPosition = value;
        }
    }
}
