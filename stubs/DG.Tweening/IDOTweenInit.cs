// Stand-in for DOTween's IDOTweenInit (DOTween is not part of this repo).
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }
}
