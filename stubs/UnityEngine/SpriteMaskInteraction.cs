// Stand-in for UnityEngine's SpriteMaskInteraction (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public enum SpriteMaskInteraction
    {
        None = 0,
        VisibleInsideMask = 1,
        VisibleOutsideMask = 2
    }
}
