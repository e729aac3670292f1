// Stand-in for DOTween's TweenExtensions (DOTween is not part of this repo).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Every tween plays from its creation (DOTween's default auto-play), so there is nothing to start.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? (float)t.FullDuration : t.duration;
        }
    }
}
