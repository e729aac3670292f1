// Stand-in for UnityEngine's Texture (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; private set; }

        public int height { get; private set; }

        internal void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
