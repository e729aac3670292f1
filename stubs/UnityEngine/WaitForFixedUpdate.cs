// Stand-in for UnityEngine's WaitForFixedUpdate (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
