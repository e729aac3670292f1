// Stand-in for what DOTween.Init returns (DOTween is not part of this repo).
namespace DG.Tweening.Core
{
    internal sealed class InitResult : IDOTweenInit
    {
    }
}
