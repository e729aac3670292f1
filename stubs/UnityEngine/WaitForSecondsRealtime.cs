// Stand-in for UnityEngine's WaitForSecondsRealtime (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _time;
        private float _waitUntil = -1;

        public WaitForSecondsRealtime(float time)
        {
            _time = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_waitUntil < 0)
                {
                    _waitUntil = Time.realtimeSinceStartup + _time;
                }
                // Ends up to Time.Tolerance early, whereas Unity compares with the end time
                // exactly.
                bool wait = Time.realtimeSinceStartup < _waitUntil - Time.Tolerance;
                if (!wait)
                {
                    _waitUntil = -1;
                }
                return wait;
            }
        }
    }
}
