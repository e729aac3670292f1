// Stand-in for UnityEngine's TextureFormat (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5
    }
}
