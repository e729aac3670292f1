// Stand-in for UnityEngine.EventSystems' IPointerExitHandler (the Unity UI package is not part of this repo).
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
