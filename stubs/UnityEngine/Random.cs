// Stand-in for UnityEngine's Random (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random(0);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : s_random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_random.NextDouble() * (maxInclusive - minInclusive);
        }

        internal static void Reseed() => s_random = new System.Random(0);
    }
}
