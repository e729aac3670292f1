// Stand-in for UnityEngine.EventSystems' IPointerClickHandler (the Unity UI package is not part of this repo).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
