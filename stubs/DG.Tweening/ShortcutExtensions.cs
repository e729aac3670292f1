// Stand-in for DOTween's ShortcutExtensions (DOTween is not part of this repo).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.ToAxes(() => target.position, v => target.position = v, endValue, duration, true, true, true, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.ToAxes(() => target.position, v => target.position = v, new Vector3(endValue, 0, 0), duration, true, false, false, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.ToAxes(() => target.position, v => target.position = v, new Vector3(0, endValue, 0), duration, false, true, false, snapping);
        }

        // The stand-in Transform has no rotation: the tween takes its time and leaves the target as it is.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => Quaternion.identity, q => { }, endValue, duration,
                q => Vector3.zero, (a, b) => a + b, (current, from, to, t) => current);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.ToAxes(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, true, true, true, false);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.ToAxes(() => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), duration, false, true, false, false);
        }
    }
}
