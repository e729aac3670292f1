/*
 * When enabled, reads the active profile's persistent resources. For each passive bonus whose
 * count truncates to exactly 1, it adds one magic power to the level, activates the slow-mouse,
 * slow-timer, run-speed or work-speed bonus, or switches on FreeResources. The cooldown bonus is
 * checked in Start instead, and reduces the cooldown of every BonusButton found in the scene at
 * that point.
 */
using Profile;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Level;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class PassiveBonusController : MonoBehaviour
{
    private const string MAGIC_POWER_PASSIVE = "MagicPowerPassive";
    private const string SLOWING_MOUSE = "SlowMouse";
    private const string SLOWING_TIMER = "Timings";
    private const string RUN_150 = "RunSpeed_150";
    private const string RUN_300 = "RunSpeed_300";
    private const string WORK_150 = "WorkSpeed_150";
    private const string WORK_300 = "WorkSpeed_300";
    private const string FREE_RESOURCES = "FreeResources";
    private const string CD_BONUS = "CD_Bonus";
    

    [SerializeField] private Resource magicPowerResource;
    [SerializeField] private Bonus slowMouseBonus;
    [SerializeField] private Bonus slowTimerBonus;
    [SerializeField] private Bonus runSpeed150;
    [SerializeField] private Bonus runSpeed300;
    [SerializeField] private Bonus workSpeed150;
    [SerializeField] private Bonus workSpeed300;

    /// <summary>
    /// Cached in OnEnable and reused by Start, which Unity calls after OnEnable.
    /// </summary>
    private MegaraPlayerProfile profile;
    private bool isPassiveMagicPower;
    private bool isSlowMouse;
    private bool isSlowTimer;
    
    private void OnEnable()
    {
        profile = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();

        // The (int) cast truncates, so 1.9 counts as owned while 2 does not.
        isPassiveMagicPower = (int) profile.GetPersistentResourceCount(MAGIC_POWER_PASSIVE) == 1;
        // This runs on every enable, so disabling and re-enabling the component adds another magic
        // power point and activates the bonuses again.
        if (isPassiveMagicPower)
        {
            ResourceValue value = new ResourceValue();
            value.Resource = magicPowerResource;
            value.Count = 1.0f;
            Belmera.Game.Level.Level.Instance.ModifyResourceCount(value);
        }

        isSlowMouse = (int) profile.GetPersistentResourceCount(SLOWING_MOUSE) == 1;
        if (isSlowMouse)
            slowMouseBonus.Activate();

        isSlowTimer = (int) profile.GetPersistentResourceCount(SLOWING_TIMER) == 1;
        if (isSlowTimer)
            slowTimerBonus.Activate();

        if ((int) profile.GetPersistentResourceCount(RUN_150) == 1)
            runSpeed150.Activate();

        if ((int) profile.GetPersistentResourceCount(RUN_300) == 1)
            runSpeed300.Activate();

        if ((int) profile.GetPersistentResourceCount(WORK_150) == 1)
            workSpeed150.Activate();

        if ((int) profile.GetPersistentResourceCount(WORK_300) == 1)
            workSpeed300.Activate();

        if ((int) profile.GetPersistentResourceCount(FREE_RESOURCES) == 1)
        {
            // Needs a FreeResources component on this same GameObject.
            GetComponent<FreeResources>().SetActive();
        }
    }

    private void Start()
    {
        if ((int) profile.GetPersistentResourceCount(CD_BONUS) == 1)
        {
            foreach (var item in FindObjectsOfType<Level.Bonuses.BonusButton>())
            {
                item.ReduceCooldown();
            }
        }
    }
}
