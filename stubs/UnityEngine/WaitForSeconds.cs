// Stand-in for UnityEngine's WaitForSeconds (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
