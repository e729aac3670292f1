// Stand-in for UnityEngine's Sprite (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }
    }
}
