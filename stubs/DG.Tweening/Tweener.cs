// Stand-in for DOTween's Tweener (DOTween is not part of this repo).
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }
}
