// Stand-in for UnityEngine's Input (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.Keys.Contains(key);

        public static bool GetKeyUp(KeyCode key) => EngineHost.Keys.Contains(key);
    }
}
