// Stand-in for UnityEngine's Screen (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => EngineHost.ScreenWidth;

        public static bool fullScreen { get; set; } = true;
    }
}
