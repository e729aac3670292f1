// Stand-in for UnityEngine's Debug (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log("Log: " + Text(message));

        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => EngineHost.Log("Warning: " + Text(message));

        public static void LogError(object message) => EngineHost.Log("Error: " + Text(message));

        public static void LogError(object message, Object context) => LogError(message);

        /// <summary>
        /// This draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        private static string Text(object message) => message?.ToString() ?? "Null";
    }
}
