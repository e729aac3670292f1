/*
 * Shows equipment set bonuses as buttons and handles their cooldowns. On enable it reads, from the
 * active profile's persistent resources, an item count for each Set and a flag that allows lucky
 * cooldown resets. On a bonus level it only shows the separate bonus button. On other levels it
 * first shows the buttons for every set threshold reached, then makes a lucky pass that reveals
 * random hidden buttons. From Start until OnDestroy it listens to BonusEvent: activating a
 * cooldown-reducing bonus resets the other buttons, and deactivations either swap in a random
 * hidden button (after a lucky pass) or may reset the ended button's cooldown.
 */
using Level;
using Level.Bonuses;
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.LevelObject.Components.Producer;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belmera.Utils.Singleton;
using UnityEngine;

public class BonusesController : MonoBehaviour {

    /// <summary>
    /// Name of the persistent resource that turns on the 35% cooldown reset, but only when its
    /// count is exactly 1.
    /// </summary>
    const string LUCKY_CD_RESET = "LuckyCD";
    [SerializeField] EquipTable equipTable;
    [SerializeField] List<BonusButton> bonuses;
    [SerializeField] GameObject antigoneBonusButton;
    [SerializeField] List<Bonus> luckyBonuses;

    /// <summary>
    /// Item count per Set (Set.Empty excluded), filled in OnEnable and read by ScanBonuses.
    /// </summary>
    Dictionary<Set, int> equip;

    /// <summary>
    /// Becomes true once the lucky pass reveals a button; from then on, deactivations swap buttons
    /// instead of only rolling for a reset.
    /// </summary>
    bool _isLucky = false;
    bool isLuckyCDReset;

    private void OnEnable () {

        this.equip = new Dictionary<Set, int>();
        var profile = Belmera.Utils.Singleton.SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();

        // A count of 1 turns the flag on; any other value, such as 0 or 2, leaves it off.
        isLuckyCDReset = (int)profile.GetPersistentResourceCount(LUCKY_CD_RESET) == 1;

        foreach (Set set in System.Enum.GetValues(typeof(Set))) {
            if (set != Set.Empty) {
                // Each count is read from the resource named after the enum value, so a Set with
                // no stored resource gets whatever the profile returns for it.
                this.equip.Add(set, (int)profile.GetPersistentResourceCount(set.ToString()));
            }
        }

        if ((Belmera.Utils.Singleton.SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig as Level.MegaraLevelConfig).IsBonus) {
            antigoneBonusButton.SetActive(true);
        } else {
            // The normal pass runs first, so the lucky pass can only draw from buttons that are
            // still hidden after it.
            ScanBonuses();
            ScanBonuses(true);
        }
    }

    private void Start () {
        Belmera.Utils.Singleton.SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.Bonuses.BonusEvent>(OnBonusEvent);
    }

    private void OnDestroy () {
        Belmera.Utils.Singleton.SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<Belmera.Game.Bonuses.BonusEvent>(OnBonusEvent);
    }

    private void OnBonusEvent (Belmera.Game.Bonuses.BonusEvent obj) {
        // Each button except the cooldown-reducing one is reset, whatever state its cooldown is
        // in.
        if (obj.EventSubtype == Belmera.Game.Bonuses.BonusEventType.Activated && obj.Target is Level.Bonuses.ReduceBonusCooldownBonus) {
            foreach (var b in bonuses) {
                if (!(b.Bonus is ReduceBonusCooldownBonus)) {
                    b.ResetCD();
                }
            }
        }

        if (obj.EventSubtype == Belmera.Game.Bonuses.BonusEventType.Deactivated) {
            if (_isLucky) {
                foreach (BonusButton b in bonuses) {
                    if (b.Bonus == obj.Target) {
                        b.gameObject.SetActive(false);
                    }
                }
                // The button of the bonus that just ended has been hidden, so it is back in the
                // pool and can be drawn again.
                List<BonusButton> possibleBonuses = bonuses.Where(b => !b.gameObject.activeSelf).ToList();
                // The separate bonus-level button is never a candidate.
                possibleBonuses.Remove(antigoneBonusButton.GetComponent<BonusButton>());
                var count = possibleBonuses.Count();
                var luckyBonus = possibleBonuses[UnityEngine.Random.Range(0, count)];
                luckyBonus.gameObject.SetActive(true);
                // Random.Range over ints excludes the upper bound, giving 0–99, so values below 35
                // make this a 35% chance.
                if (isLuckyCDReset && UnityEngine.Random.Range(0, 100) < 35) {
                    StartCoroutine(ResetCD(luckyBonus));
                }
            }
            else {
                if (isLuckyCDReset && UnityEngine.Random.Range(0, 100) < 35) {
                    foreach (BonusButton b in bonuses) {
                        if (b.Bonus == obj.Target) {
                            StartCoroutine(ResetCD(b));
                            break;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// The reset happens two frames after the deactivation event instead of inside its handler.
    /// </summary>
    IEnumerator ResetCD (BonusButton bonusButton) {
        yield return null;
        yield return null;
        bonusButton.ResetCD();
    }

    /// <summary>
    /// For each equipped set, the first EquipSet with a matching Set is used, and every reached
    /// tier is enabled: a count of 5 enables ThreeItems, FourItems and FiveItems; a count of 2
    /// enables none.
    /// </summary>
    private void ScanBonuses (bool isLucky = false) {
        foreach (KeyValuePair<Set, int> setCount in equip) {
            foreach (EquipSet set in equipTable.EquipSets) {
                if (set.Set == setCount.Key) {
                    if (setCount.Value >= 3) {
                        EnableBonus(set.ThreeItems, isLucky);
                    }
                    if (setCount.Value >= 4) {
                        EnableBonus(set.FourItems, isLucky);
                    }
                    if (setCount.Value >= 5) {
                        EnableBonus(set.FiveItems, isLucky);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// In the lucky pass, a bonus not in luckyBonuses is ignored; a listed bonus does not show its
    /// own button but a random hidden one. In the normal pass, the first button whose Bonus matches
    /// is shown.
    /// </summary>
    private void EnableBonus (Bonus bonus, bool isLucky = false) {
        if (isLucky) {
            if (!this.luckyBonuses.Contains(bonus)) {
                return;
            }
            List<BonusButton> possibleBonuses = bonuses.Where(b => !b.gameObject.activeSelf).ToList();
            possibleBonuses.Remove(antigoneBonusButton.GetComponent<BonusButton>());
            var count = possibleBonuses.Count();
            // With every button already shown there is none left to add.
            if (count == 0) {
                return;
            }
            var luckyBonus = possibleBonuses[UnityEngine.Random.Range(0, count)];
            luckyBonus.gameObject.SetActive(true);
            this._isLucky = true;
        }
        else {
            foreach (BonusButton b in bonuses) {
                if (b.Bonus == bonus) {
                    b.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

}
