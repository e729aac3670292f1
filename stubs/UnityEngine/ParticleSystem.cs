// Stand-in for UnityEngine's ParticleSystem (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
