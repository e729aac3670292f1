// Stand-in for UnityEngine's AudioListener (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }
}
