// Stand-in for UnityEngine's Renderer (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _sharedMaterial;
        private Material _material;

        public bool enabled { get; set; } = true;

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get => _sharedMaterial;
            set
            {
                _sharedMaterial = value;
                _material = null;
            }
        }

        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = _sharedMaterial == null ? new Material((Shader)null) : new Material(_sharedMaterial);
                    _material.name = (_sharedMaterial == null ? "Default" : _sharedMaterial.name) + " (Instance)";
                    _sharedMaterial = _material;
                }
                return _material;
            }
            set => sharedMaterial = value;
        }

        /// <summary>
        /// Zero-sized at the transform position in this stub, unlike Unity, where it encloses the
        /// rendered geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, new Vector3(0, 0, 0));
    }
}
