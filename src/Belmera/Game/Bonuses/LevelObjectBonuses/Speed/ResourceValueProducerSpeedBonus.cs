/*
 * Bonus whose multiplier, 2 by default, producers apply to their progress while the level lists
 * the bonus as active.
 */
using UnityEngine;

namespace Belmera.Game.Bonuses.LevelObjectBonuses.Speed
{
    public class ResourceValueProducerSpeedBonus : Bonus
    {
        [SerializeField] private float _multiplier = 2;

        public float Multiplier => _multiplier;
    }
}
