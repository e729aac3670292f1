// Stand-in for DOTween's DOSetter (DOTween is not part of this repo).
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
