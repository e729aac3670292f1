// Stand-in for UnityEngine's Collider2D (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
