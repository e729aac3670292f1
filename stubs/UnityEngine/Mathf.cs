// Stand-in for UnityEngine's Mathf (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Max(float a, float b) => a > b ? a : b;

        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
    }
}
