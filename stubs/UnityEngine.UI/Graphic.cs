// Stand-in for UnityEngine.UI's Graphic (the Unity UI package is not part of this repo).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _raycastTarget = true;

        public Color color
        {
            get => _color;
            set => _color = value;
        }

        public bool raycastTarget
        {
            get => _raycastTarget;
            set => _raycastTarget = value;
        }

        public RectTransform rectTransform => transform as RectTransform;
    }
}
