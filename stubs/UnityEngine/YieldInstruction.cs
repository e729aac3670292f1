// Stand-in for UnityEngine's YieldInstruction (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
