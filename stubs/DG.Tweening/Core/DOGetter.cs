// Stand-in for DOTween's DOGetter (DOTween is not part of this repo).
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
