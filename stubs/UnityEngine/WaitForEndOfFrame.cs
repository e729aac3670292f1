// Stand-in for UnityEngine's WaitForEndOfFrame (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
