// Stand-in for UnityEngine.EventSystems' UIBehaviour (the Unity UI package is not part of this repo).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
