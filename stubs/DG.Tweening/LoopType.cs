// Stand-in for DOTween's LoopType (DOTween is not part of this repo).
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }
}
