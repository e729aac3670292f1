// Stand-in for UnityEngine's AudioClip (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
