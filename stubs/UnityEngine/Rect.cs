// Stand-in for UnityEngine's Rect (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public float width { get; }

        public float height { get; }
    }
}
