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

        protected internal virtual void Apply()
        {
        }

        protected internal virtual void Revert()
        {
        }
    }
}
