/*
 * Each frame, gives all child renderers one sorting order derived from this object's height, so
 * lower objects draw in front.
 */
using UnityEngine;

namespace Belmera.Game.Sorting
{
    public class SimpleYSorter : MonoBehaviour
    {
        private Renderer[] _renderers;

        private void Awake()
        {
            _renderers = GetComponentsInChildren<Renderer>();
        }

        private void Update()
        {
            foreach (var renderer in _renderers)
            {
                // For example, y = 2.345 gives -234.5, truncated to -234, while y = -1 gives 100
                // and draws above it.
                renderer.sortingOrder = (int)(-transform.position.y * 100);
            }
        }
    }
}
