/*
 * Swaps every child sprite renderer to the highlight material while the mouse is over the object,
 * then restores the materials cached at Awake. Subclasses can change the swap through the
 * protected members.
 */
using System.Linq;
using UnityEngine;

namespace Level
{
    public class Highlight : MonoBehaviour
    {
        [SerializeField] private Material _highlightMaterial;

        private Material[] _materials;

        protected SpriteRenderer[] Renderers { get; private set; }
        protected Material HighlightMaterial => _highlightMaterial;

        protected virtual void Awake()
        {
            Renderers = GetComponentsInChildren<SpriteRenderer>();
            // Stored in renderer order, and StopHighlight restores by index, so renderers added
            // after Awake are not covered.
            _materials = Renderers.Select(spriteRenderer => spriteRenderer.sharedMaterial).ToArray();
        }

        /// <summary>
        /// Unity sends mouse enter and exit only to objects that have a collider.
        /// </summary>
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
