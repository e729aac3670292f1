/*
 * A bonus asset type, creatable from the asset menu, that adds no members to Bonus.
 */
using Belmera.Common.Audio;
using Belmera.Game.Bonuses;
using Belmera.Game.Level;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Level.Bonuses
{
    [CreateAssetMenu(menuName = "Megara/ReduceBonusCooldownBonus", fileName = "ReduceBonusCooldownBonus")]
    public class ReduceBonusCooldownBonus :  Bonus
    {

    }
}
