// Stand-in for DOTween's Sequence (DOTween is not part of this repo).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Entry> _entries = new List<Entry>();
        private float _lastInsertTime;
        private long _cycle;

        internal Sequence()
        {
        }

        internal float LastInsertTime => _lastInsertTime;

        internal void Insert(float time, Tween tween)
        {
            DOTween.Unregister(tween);
            AddEntry(new Entry { Time = time, Tween = tween });
            _lastInsertTime = time;
            duration = Math.Max(duration, (float)(time + tween.FullDuration));
        }

        /// <summary>
        /// Unlike DOTween's InsertCallback, which extends the sequence when the callback lies past
        /// its end, a callback here leaves the duration unchanged.
        /// </summary>
        internal void InsertCallback(float time, TweenCallback callback)
        {
            AddEntry(new Entry { Time = time, Callback = callback });
        }

        internal override void Render(double position)
        {
            started = true;
            elapsed = position;
            Locate(position, out long cycle, out double time);
            while (_cycle < cycle)
            {
                Apply(duration);
                _cycle++;
                ResetCallbacks();
            }
            if (_cycle > cycle)
            {
                _cycle = cycle;
                ResetCallbacks();
            }
            Apply(time);
        }

        private void AddEntry(Entry entry)
        {
            int index = _entries.Count;
            while (index > 0 && _entries[index - 1].Time > entry.Time)
            {
                index--;
            }
            _entries.Insert(index, entry);
        }

        private void Apply(double time)
        {
            bool backward = IsBackward(_cycle);
            double playhead = backward ? duration - time : time;
            for (int n = 0; n < _entries.Count; n++)
            {
                Entry entry = _entries[backward ? _entries.Count - 1 - n : n];
                if (entry.Tween != null)
                {
                    double local = Math.Min(Math.Max(playhead - entry.Time, 0), entry.Tween.FullDuration);
                    if (entry.Tween.started ? local != entry.Tween.elapsed : local > 0)
                    {
                        entry.Tween.Render(local);
                    }
                }
                else if (!entry.Fired && (backward ? entry.Time >= playhead : entry.Time <= playhead))
                {
                    entry.Fired = true;
                    DOTween.Invoke(entry.Callback);
                }
            }
        }

        private void ResetCallbacks()
        {
            foreach (Entry entry in _entries)
            {
                entry.Fired = false;
            }
        }

        private sealed class Entry
        {
            public float Time;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
        }
    }
}
