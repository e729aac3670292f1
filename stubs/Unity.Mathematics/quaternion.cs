// Stand-in for Unity.Mathematics' quaternion (the Unity Mathematics package is not part of this repo).
#pragma warning disable CS8981

namespace Unity.Mathematics
{
    public struct quaternion
    {
        public static readonly quaternion identity = new quaternion(0, 0, 0, 1);

        private readonly float _x;
        private readonly float _y;
        private readonly float _z;
        private readonly float _w;

        public quaternion(float x, float y, float z, float w)
        {
            _x = x;
            _y = y;
            _z = z;
            _w = w;
        }

        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q._x, q._y, q._z, q._w);
    }
}
