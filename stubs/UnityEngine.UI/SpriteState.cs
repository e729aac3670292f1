// Stand-in for UnityEngine.UI's SpriteState (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }

        public Sprite pressedSprite { get; set; }

        public Sprite selectedSprite { get; set; }

        public Sprite disabledSprite { get; set; }
    }
}
