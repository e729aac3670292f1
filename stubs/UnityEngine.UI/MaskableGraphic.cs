// Stand-in for UnityEngine.UI's MaskableGraphic (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
