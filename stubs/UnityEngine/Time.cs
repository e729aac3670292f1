// Stand-in for UnityEngine's Time (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Time
    {
        internal const double Tolerance = 1e-5;

        internal static double timeAsDouble;
        internal static double realtimeAsDouble;

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;

        public static float time => (float)timeAsDouble;

        public static float realtimeSinceStartup => (float)realtimeAsDouble;
    }
}
