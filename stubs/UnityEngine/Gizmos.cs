// Stand-in for UnityEngine's Gizmos (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
