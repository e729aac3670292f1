// Stand-in for DOTween's DOTween (DOTween is not part of this repo).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Frame sums that miss a duration by float rounding still complete the tween.
        private const double CompletionTolerance = 1e-5;

        private static readonly List<Tween> _tweens = new List<Tween>();

        /// <summary>
        /// This stub ignores all three settings and only returns a new InitResult, whereas
        /// DOTween's Init applies the recycling, safe-mode and log settings it is given.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return new InitResult();
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return ToAxes(getter, setter, endValue, duration, true, true, true, false);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> ToAxes(DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 endValue, float duration, bool x, bool y, bool z, bool snapping)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v, (a, b) => a + b,
                (current, from, to, t) => new Vector3(
                    x ? Axis(from.x, to.x, t, snapping) : current.x,
                    y ? Axis(from.y, to.y, t, snapping) : current.y,
                    z ? Axis(from.z, to.z, t, snapping) : current.z));
        }

        // Host side: one frame of tweening, called by EngineHost.Step with the frame's scaled delta time.
        internal static void Advance(float scaledDelta)
        {
            if (scaledDelta <= 0)
            {
                return;
            }
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                double full = tween.FullDuration;
                double position = tween.elapsed + scaledDelta;
                if (position >= full - CompletionTolerance)
                {
                    position = full;
                }
                try
                {
                    tween.Render(position);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("DOTween safe mode killed a tween that threw: " + e);
                    position = full;
                }
                if (position >= full)
                {
                    tween.killed = true;
                    _tweens.Remove(tween);
                }
            }
        }

        // Host side: kills every tween (EngineHost.Reset).
        internal static void Clear()
        {
            foreach (Tween tween in _tweens)
            {
                tween.killed = true;
            }
            _tweens.Clear();
        }

        internal static void Register(Tween tween)
        {
            _tweens.Add(tween);
        }

        internal static void Unregister(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Invoke(TweenCallback callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween safe mode caught an error inside a tween callback: " + e);
            }
        }

        private static float Axis(float from, float to, float t, bool snapping)
        {
            float value = from + (to - from) * t;
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
