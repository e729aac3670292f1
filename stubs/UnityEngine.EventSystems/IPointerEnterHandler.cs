// Stand-in for UnityEngine.EventSystems' IPointerEnterHandler (the Unity UI package is not part of this repo).
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
