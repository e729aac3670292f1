// Stand-in for UnityEngine's CircleCollider2D (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }
}
