// Stand-in for DOTween's TweenerCore (DOTween is not part of this repo).
using System;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        private readonly DOGetter<T1> _getter;
        private readonly DOSetter<T1> _setter;
        private readonly T2 _endValue;
        private readonly Func<T1, T2> _read;
        private readonly Func<T2, T2, T2> _add;
        private readonly Func<T1, T2, T2, float, T1> _evaluate;
        private T2 _from;
        private T2 _to;

        // evaluate(current, from, to, t) gives the value to set at linear progress t.
        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> read, Func<T2, T2, T2> add, Func<T1, T2, T2, float, T1> evaluate)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _read = read;
            _add = add;
            _evaluate = evaluate;
            this.duration = duration;
        }

        internal override void Render(double position)
        {
            elapsed = position;
            if (!started)
            {
                started = true;
                _from = _read(_getter());
                _to = isRelative ? _add(_from, _endValue) : _endValue;
            }
            Locate(position, out long cycle, out double time);
            // Progress t reaches evaluate unchanged, so every tween here moves linearly with no
            // easing, unlike DOTween, which applies an ease curve (OutQuad by default).
            double t = duration > 0 ? time / duration : 1;
            if (IsBackward(cycle))
            {
                t = 1 - t;
            }
            else if (loopType == LoopType.Incremental)
            {
                t += cycle;
            }
            _setter(_evaluate(_getter(), _from, _to, (float)t));
        }
    }
}
