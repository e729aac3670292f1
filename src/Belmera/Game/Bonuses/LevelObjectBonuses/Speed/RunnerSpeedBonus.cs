using Belmera.Game.NavGraph;
using UnityEngine;

namespace Belmera.Game.Bonuses.LevelObjectBonuses.Speed
{
    public class RunnerSpeedBonus : Bonus
    {
        [SerializeField] private float _multiplier = 2;

        protected internal override void Apply()
        {
            foreach (NavGraphAgent agent in FindObjectsOfType<NavGraphAgent>())
            {
                agent.Speed *= _multiplier;
                agent.SpeedBonus *= _multiplier;
            }
        }

        protected internal override void Revert()
        {
            foreach (NavGraphAgent agent in FindObjectsOfType<NavGraphAgent>())
            {
                agent.Speed /= _multiplier;
                agent.SpeedBonus /= _multiplier;
            }
        }
    }
}
