// Stand-in for UnityEngine's Vector4 (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static implicit operator Vector4(Vector2 v) => new Vector4(v.x, v.y, 0, 0);
    }
}
