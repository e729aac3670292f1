/*
 * Holds, as an asset, a list of equipment sets, each pairing a Set with the bonuses granted at
 * three, four and five items.
 */
using System.Collections.Generic;
using Belmera.Common.Profiles;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using Belmera.Game.Bonuses;
using UnityEngine;
using Profile;

using Bonus = Belmera.Game.Bonuses.Bonus;

[CreateAssetMenu(menuName = "Equip-Ability-Table", fileName = "Equip Table")]
public class EquipTable : ScriptableObject
{
    [SerializeField] private List<EquipSet> equipSets;
    public List<EquipSet> EquipSets { get => equipSets; set => equipSets = value; }
}
[System.Serializable]
public class EquipSet
{
    [SerializeField] private Set equipSet;
    /// <summary>
    /// Bonus here is Belmera.Game.Bonuses.Bonus, fixed by the using alias at the top of the file.
    /// </summary>
    [SerializeField] private Bonus threeItems, fourItems, fiveItems;

    public Set Set { get => equipSet; set => equipSet = value; }
    public Bonus ThreeItems { get => threeItems; set => threeItems = value; }
    public Bonus FourItems { get => fourItems; set => fourItems = value; }
    public Bonus FiveItems { get => fiveItems; set => fiveItems = value; }
}
