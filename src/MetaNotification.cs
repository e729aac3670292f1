/*
 * Shows this notification only when at least one listed item is still unbought and costs no more
 * than the player's stored money. This is checked once, at Start.
 */
using System.Collections.Generic;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MetaNotification : MonoBehaviour
{
    [SerializeField]
    private List<EquipItem> equipItems;

    private int money;
    // Start is called before the first frame update
    void Start()
    {
        money = (int)SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance
            .GetActiveProfile<Profile.MegaraPlayerProfile>().GetPersistentResourceCount("Money");

        var isActive = false;
        foreach (var item in equipItems)
        {
            // For example, with money at 150, an unbought item priced 150 qualifies.
            if (!item.IsBought && item.Price <= money)
                isActive = true;
        }
        gameObject.SetActive(isActive);
    }

}
