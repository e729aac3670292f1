// Stand-in for UnityEngine.Events' UnityAction (the Unity engine is not part of this repo).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
