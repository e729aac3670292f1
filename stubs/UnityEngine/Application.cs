// Stand-in for UnityEngine's Application (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;

        public static string streamingAssetsPath => EngineHost.StreamingAssetsPath;

        public static string persistentDataPath => EngineHost.PersistentDataPath;

        public static string productName => EngineHost.ProductName;
    }
}
