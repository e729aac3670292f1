// Stand-in for UnityEngine.UI's Selectable (the Unity UI package is not part of this repo).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;
        [SerializeField] private SpriteState _spriteState;

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public SpriteState spriteState
        {
            get => _spriteState;
            set => _spriteState = value;
        }

        // The engine's editor points a new Selectable's target graphic at the Image on its own object.
        public Image image => GetComponent<Image>();
    }
}
