/*
 * Sets a label to a found or not-found localized text, depending on whether the active profile
 * holds the current level's hidden-object resource. On bonus levels it hides the label's parent
 * instead.
 */
using Level;
using Profile;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Game.Level;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

public class HiddenObjectLabel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI label;

    [Header("Имя ресурса, например HiddenObject")] [SerializeField]
    private string resourceName;

    [Header("Ключ локализации найденного HOBa")] [SerializeField]
    private string foundKey;

    [Header("Ключ локализации НЕнайденного HOBa")] [SerializeField]
    private string notFoundKey;

    private void Start()
    {
        if ((Belmera.Game.Level.Level.Instance.LevelConfig as MegaraLevelConfig).IsBonus)
        {
            gameObject.transform.parent.gameObject.SetActive(false);
            return;
        }

        // int.Parse throws if LevelNum is not an integer string.
        var levelNum = int.Parse((Belmera.Game.Level.Level.Instance.LevelConfig as MegaraLevelConfig).LevelNum);
        // The level number is appended to the serialized base name, so "HiddenObject" on level 3
        // becomes "HiddenObject3", overwriting the field's value.
        resourceName += levelNum;

        var found = (int) ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>()
            .GetPersistentResourceCount(resourceName) == 1;

        label.SetText(LocalizationManager.Instance.GetString(found ? foundKey : notFoundKey));
    }
}
