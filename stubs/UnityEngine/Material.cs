// Stand-in for UnityEngine's Material (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, float> _floats;
        private readonly Dictionary<int, Color> _colors;
        private readonly Dictionary<int, Vector4> _vectors;

        public Material(Shader shader)
        {
            this.shader = shader;
            _floats = new Dictionary<int, float>();
            _colors = new Dictionary<int, Color>();
            _vectors = new Dictionary<int, Vector4>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _floats = new Dictionary<int, float>(source._floats);
            _colors = new Dictionary<int, Color>(source._colors);
            _vectors = new Dictionary<int, Vector4>(source._vectors);
        }

        public Shader shader { get; set; }

        public void SetFloat(int nameID, float value) => _floats[nameID] = value;

        public void SetColor(int nameID, Color value) => _colors[nameID] = value;

        public void SetVector(int nameID, Vector4 value) => _vectors[nameID] = value;

        public float GetFloat(int nameID) => _floats.TryGetValue(nameID, out float value) ? value : 0;

        public Color GetColor(int nameID) => _colors.TryGetValue(nameID, out Color value) ? value : default;

        public Vector4 GetVector(int nameID) => _vectors.TryGetValue(nameID, out Vector4 value) ? value : default;
    }
}
