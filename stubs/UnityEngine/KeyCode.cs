// Stand-in for UnityEngine's KeyCode (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        P = 112,
        F11 = 292
    }
}
