// Stand-in for UnityEngine's SpriteRenderer (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public SpriteMaskInteraction maskInteraction { get; set; }
    }
}
