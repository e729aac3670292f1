// Stand-in for UnityEngine's Coroutine (the Unity engine is not part of this repo).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private enum WaitKind
        {
            NextFrame,
            Seconds,
            Custom,
            FixedUpdate,
            EndOfFrame,
            Nested
        }

        internal static readonly List<Coroutine> Running = new List<Coroutine>();
        private static int s_passSerial;

        private readonly IEnumerator _routine;
        private readonly List<Coroutine> _waiters = new List<Coroutine>();
        private WaitKind _kind;
        private object _waitFor;
        private int _waitFrame;
        private int _waitSerial;
        private double _waitUntil;
        private bool _done;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal MonoBehaviour Owner { get; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Running.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal void Stop()
        {
            _done = true;
            Running.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in Running.ToArray())
            {
                if (c.Owner == owner)
                {
                    c.Stop();
                }
            }
        }

        /// <summary>
        /// Unity resumes these after each physics step, and a frame can hold zero or several
        /// physics steps; the host calls this only once per step, before Update.
        /// </summary>
        internal static void ResumeFixedUpdate() => ResumeWhere(c => c._kind == WaitKind.FixedUpdate);

        internal static void ResumeFrame()
        {
            ResumeWhere(c => c._waitFrame < EngineHost.Frame && c._kind switch
            {
                WaitKind.NextFrame => true,
                WaitKind.Seconds => Time.timeAsDouble >= c._waitUntil - Time.Tolerance,
                WaitKind.Custom => !((CustomYieldInstruction)c._waitFor).keepWaiting,
                _ => false
            });
        }

        internal static void ResumeEndOfFrame() => ResumeWhere(c => c._kind == WaitKind.EndOfFrame);

        private static void ResumeWhere(Func<Coroutine, bool> ready)
        {
            int pass = ++s_passSerial;
            foreach (Coroutine c in Running.ToArray())
            {
                if (!c._done && c._waitSerial < pass && !c.Owner._destroyed && ready(c))
                {
                    c.Resume();
                }
            }
        }

        private void Resume()
        {
            bool hasMore;
            try
            {
                hasMore = _routine.MoveNext();
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
                hasMore = false;
            }
            if (_done)
            {
                return;
            }
            if (hasMore)
            {
                Wait(_routine.Current);
                return;
            }
            Stop();
            foreach (Coroutine waiter in _waiters.ToArray())
            {
                if (!waiter._done && waiter._kind == WaitKind.Nested && waiter._waitFor == this)
                {
                    waiter.Resume();
                }
            }
        }

        private void Wait(object instruction)
        {
            _waitFor = instruction;
            _waitFrame = EngineHost.Frame;
            _waitSerial = s_passSerial;
            switch (instruction)
            {
                case WaitForSeconds seconds:
                    _kind = WaitKind.Seconds;
                    _waitUntil = Time.timeAsDouble + seconds.Seconds;
                    break;
                case WaitForFixedUpdate _:
                    _kind = WaitKind.FixedUpdate;
                    break;
                case WaitForEndOfFrame _:
                    _kind = WaitKind.EndOfFrame;
                    break;
                case CustomYieldInstruction custom:
                    _kind = WaitKind.Custom;
                    _ = custom.keepWaiting;
                    break;
                case Coroutine nested:
                    WaitFor(nested);
                    break;
                case IEnumerator routine:
                    WaitFor(Start(Owner, routine));
                    break;
                default:
                    _kind = WaitKind.NextFrame;
                    break;
            }
        }

        private void WaitFor(Coroutine nested)
        {
            if (nested._done)
            {
                _kind = WaitKind.NextFrame;
                return;
            }
            _kind = WaitKind.Nested;
            _waitFor = nested;
            nested._waiters.Add(this);
        }
    }
}
