// Stand-in for DOTween's Tween (DOTween is not part of this repo).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative;
        internal bool started;
        internal bool killed;
        internal double elapsed;

        internal Tween()
        {
            DOTween.Register(this);
        }

        internal double FullDuration => loops < 0 ? double.PositiveInfinity : (double)duration * loops;

        // Moves the playhead to `position` seconds from the start, loops included, and applies it.
        internal abstract void Render(double position);

        internal void Locate(double position, out long cycle, out double time)
        {
            if (position >= FullDuration || duration <= 0)
            {
                cycle = Math.Max(loops - 1, 0);
                time = duration;
                return;
            }
            cycle = (long)Math.Floor(position / duration);
            time = position - cycle * (double)duration;
        }

        internal bool IsBackward(long cycle) => loopType == LoopType.Yoyo && cycle % 2 == 1;
    }
}
