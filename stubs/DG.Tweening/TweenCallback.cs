// Stand-in for DOTween's TweenCallback (DOTween is not part of this repo).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
