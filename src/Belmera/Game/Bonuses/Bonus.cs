/*
 * Timed bonus asset: Activate hands it to the current level, which calls Apply when it starts and
 * Revert when its duration runs out; both do nothing here.
 */
using UnityEngine;

namespace Belmera.Game.Bonuses
{
    public class Bonus : ScriptableObject
    {
        [SerializeField] private float _duration;

        public float Duration => _duration;

        public void Activate()
        {
            Belmera.Game.Level.Level.Instance.ActivateBonus(this);
        }

        internal virtual void Apply()
        {
        }

        internal virtual void Revert()
        {
        }
    }
}
