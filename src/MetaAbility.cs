/*
 * Hides itself at Awake and reappears, with localized title and description text, when
 * MetaAbilityController announces that its own bonus is unlocked. It subscribes to the static
 * handler before deactivating and stays subscribed until destruction, so inactive entries still
 * hear every announcement.
 */
using Belmera.Common.Localization;
using Belmera.Game.Bonuses;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

public class MetaAbility : MonoBehaviour
{
    [SerializeField] private Bonus bonus;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI descriptionText;

    public Bonus Bonus { get => bonus; set => bonus = value; }

    private void Awake()
    {
        MetaAbilityController.BonusUnlockedHandler += OnBonusUnlocked;
        gameObject.SetActive(false);
    }

    private void OnBonusUnlocked(Bonus bonus)
    {
        if(this.bonus == bonus)
        {
            gameObject.SetActive(true);
            titleText.SetText(SceneSingleton<LocalizationManager>.Instance.GetString(bonus.name));
            descriptionText.SetText(SceneSingleton<LocalizationManager>.Instance.GetString("Active_" + bonus.name));
        }
    }

    private void OnDestroy()
    {
        MetaAbilityController.BonusUnlockedHandler -= OnBonusUnlocked;
    }
}
