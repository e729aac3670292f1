// Stand-in for UnityEngine's Keyframe (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time { get; set; }

        public float value { get; set; }
    }
}
