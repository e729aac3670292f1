// Stand-in for UnityEngine.EventSystems' PointerEventData (the Unity UI package is not part of this repo).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
