// Stand-in for UnityEngine's Texture2D (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            SetSize(width, height);
        }
    }
}
