using UnityEngine;

namespace Level
{
    /// <summary>
    /// Gives its sprites the highlight material while the mouse is over the object.
    /// </summary>
    public class Highlight : MonoBehaviour
    {
        [SerializeField] private Material _highlightMaterial;

        private Material[] _materials;

        protected SpriteRenderer[] Renderers { get; private set; }
        protected Material HighlightMaterial => _highlightMaterial;

        protected virtual void Awake()
        {
            Renderers = GetComponentsInChildren<SpriteRenderer>();
            _materials = new Material[Renderers.Length];
            for (int i = 0; i < Renderers.Length; i++)
            {
                _materials[i] = Renderers[i].sharedMaterial;
            }
        }

        private void OnMouseEnter()
        {
            StartHighlight();
        }

        private void OnMouseExit()
        {
            StopHighlight();
        }

        protected virtual void StartHighlight()
        {
            foreach (var spriteRenderer in Renderers)
            {
                spriteRenderer.sharedMaterial = _highlightMaterial;
            }
        }

        protected virtual void StopHighlight()
        {
            for (int i = 0; i < Renderers.Length; i++)
            {
                Renderers[i].sharedMaterial = _materials[i];
            }
        }
    }
}
