// Stand-in for DOTween's RotateMode (DOTween is not part of this repo).
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast
    }
}
