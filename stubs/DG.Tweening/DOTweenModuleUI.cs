// Stand-in for DOTween's UI module, DOTweenModuleUI (DOTween is not part of this repo).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(() => target.color, c => target.color = c, new Color(0, 0, 0, endValue), duration,
                c => c, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
                (current, from, to, t) =>
                {
                    current.a = from.a + (to.a - from.a) * t;
                    return current;
                });
        }
    }
}
