// Stand-in for UnityEngine's AudioSource (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }
}
