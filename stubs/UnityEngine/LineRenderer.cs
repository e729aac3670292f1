// Stand-in for UnityEngine's LineRenderer (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        private readonly List<Vector3> _positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (_positions.Count <= index)
            {
                _positions.Add(new Vector3(0, 0, 0));
            }
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index) => _positions[index];
    }
}
