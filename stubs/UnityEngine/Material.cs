// Stand-in for UnityEngine's Material (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, Color> _colors;
        private readonly Dictionary<int, Vector4> _vectors;

        public Material(Shader shader)
        {
            _colors = new Dictionary<int, Color>();
            _vectors = new Dictionary<int, Vector4>();
        }

        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<int, Color>(source._colors);
            _vectors = new Dictionary<int, Vector4>(source._vectors);
        }

        /// <summary>
        /// Ignores the value in this stub, unlike Unity, whose SetFloat stores it on the material.
        /// </summary>
        public void SetFloat(int nameID, float value)
        {
        }

        public void SetColor(int nameID, Color value) => _colors[nameID] = value;

        public void SetVector(int nameID, Vector4 value) => _vectors[nameID] = value;

        public Color GetColor(int nameID) => _colors.TryGetValue(nameID, out Color value) ? value : default;

        public Vector4 GetVector(int nameID) => _vectors.TryGetValue(nameID, out Vector4 value) ? value : default;
    }
}
