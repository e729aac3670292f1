/*
 * Works out which equipment-set bonuses the player has earned and announces them through static
 * events. It waits until five EquipButtonGroup inits have been reported. Then, on each group
 * update, it hides every MetaAbility, counts how many equipped parts belong to each set, and
 * raises BonusUnlockedHandler for every threshold reached. The MetaAbility entries listening for
 * those bonuses then show themselves again.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Game.Bonuses;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MetaAbilityController : MonoBehaviour
{
    public static System.Action <Bonus> BonusUnlockedHandler;
    public static System.Action SetEquippedHandler;

    [SerializeField] private EquipTable equipTable;
    [SerializeField] private List<MetaAbility> metaAbilities;
    [SerializeField] private List<EquipButtonGroup> equipGroups;

    private Dictionary<Set, int> equip;
    private int initedGroups;
    private Profile.MegaraPlayerProfile profile;

    private void Awake()
    {
        EquipButtonGroup.UpdateHandler += UpdateAbilities;
        EquipButtonGroup.InitHandler += OnGroupsInited;
        profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnGroupsInited()
    {
        initedGroups++;
        // Exactly five init reports trigger the first update; further reports only raise the
        // counter.
        if(initedGroups == 5)
        {
            UpdateAbilities();
        }
    }

    private void UpdateAbilities()
    {
        if (initedGroups < 5)
        {
            return;
        }

        Debug.LogError("UpdateAbils");

        foreach (var t in metaAbilities)
        {
            // Hiding everything first means an ability stays visible only if the pass below
            // unlocks it again.
            t.gameObject.SetActive(false);
        }

        equip = new Dictionary<Set, int>();
        // Every Set value except Empty gets an entry, even when its count is zero.
        foreach (Set set in System.Enum.GetValues(typeof(Set)))
        {
            if (set != Set.Empty)
            {
                profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();
                var count = 0;
                foreach (var part in profile.Equip)
                {
                    // A part counts toward a set when its value contains the set's name.
                    if (part.Value.Contains(set.ToString()))
                        count++;
                }
                equip.Add(set, count);
            }
        }

        foreach (var setCountPair in equip)
        {
            foreach (var equipSet in equipTable.EquipSets)
            {
                if (equipSet.Set == setCountPair.Key)
                {
                    // The thresholds add up: a count of 4 announces ThreeItems and FourItems, and
                    // a count of 5 announces all three bonuses.
                    if (setCountPair.Value >= 3)
                    {
                        BonusUnlockedHandler?.Invoke(equipSet.ThreeItems);
                    }
                    if (setCountPair.Value >= 4)
                    {
                        BonusUnlockedHandler?.Invoke(equipSet.FourItems);
                    }
                    if (setCountPair.Value >= 5)
                    {
                        BonusUnlockedHandler?.Invoke(equipSet.FiveItems);
                        // A full set of five also raises SetEquippedHandler, once per matching
                        // table entry.
                        SetEquippedHandler?.Invoke();
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        EquipButtonGroup.UpdateHandler -= UpdateAbilities;
        EquipButtonGroup.InitHandler -= OnGroupsInited;
    }
}
