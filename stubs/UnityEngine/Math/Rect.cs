// Stand-in for UnityEngine's Rect (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; }

        public float y { get; }

        public float width { get; }

        public float height { get; }
    }
}
