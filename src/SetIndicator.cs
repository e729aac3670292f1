/*
 * Shows whether the active profile holds at least needCount pieces of an equipment set, and fills
 * in the bonus text for that tier. The piece count comes from a persistent resource named after
 * the set. The equipTable entry for the same set supplies the bonus asset, and that asset's name
 * is the localization key for the text.
 */
using UnityEngine;
using Profile;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine.UI;

public class SetIndicator: MonoBehaviour
{
    [SerializeField] private   Sprite                enabledSprite;
    [SerializeField] private   Sprite                disabledSprite;
    [SerializeField] EquipTable equipTable;
    [Header("3, 4 or 5")]
    [SerializeField] int                           needCount;
    [SerializeField] TextMeshProUGUI               bonusDescriptionText;
    [SerializeField] private GameObject            checkMark;

    public void Show(Set equipSet)
    {
        int count = (int) SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().GetPersistentResourceCount(equipSet.ToString());
        // The check mark is hidden first, so a mark left from a previously shown set does not stay
        // visible when the count is too low.
        checkMark.SetActive(false);
        if (count >= needCount)
        {
            checkMark.SetActive(true);
        }
        foreach (EquipSet entry in equipTable.EquipSets)
        {
            string bonusKey = string.Empty;
            if (entry.Set == equipSet)
            {
                // Only 3, 4 or 5 choose a key. Any other needCount leaves bonusKey empty.
                switch (needCount)
                {
                    case 3: bonusKey = entry.ThreeItems.name;
                        break;
                    case 4: bonusKey = entry.FourItems.name;
                        break;
                    case 5: bonusKey = entry.FiveItems.name;
                        break; 
                }
                bonusDescriptionText.SetText(SceneSingleton<LocalizationManager>.Instance.GetString(bonusKey));
                // The loop stops at the first entry for this set. If no entry matches, the text
                // keeps whatever it showed before.
                return;
            }
        }
    }
    
    
}
