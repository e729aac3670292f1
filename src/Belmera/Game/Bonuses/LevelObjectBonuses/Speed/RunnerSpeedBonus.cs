/*
 * Bonus that multiplies the speed of every nav graph agent on Apply and divides it back on Revert.
 */
using Belmera.Game.NavGraph;
using UnityEngine;

namespace Belmera.Game.Bonuses.LevelObjectBonuses.Speed
{
    public class RunnerSpeedBonus : Bonus
    {
        [SerializeField] private float _multiplier = 2;

        internal override void Apply()
        {
            Scale(_multiplier);
        }

        internal override void Revert()
        {
            Scale(1 / _multiplier);
        }

        private static void Scale(float factor)
        {
            // Works on the agents found at each call: at 2, an agent of speed 3.5 runs at 7 and
            // then returns to 3.5.
            foreach (NavGraphAgent agent in FindObjectsOfType<NavGraphAgent>())
            {
                agent.Speed *= factor;
                agent.SpeedBonus *= factor;
            }
        }
    }
}
