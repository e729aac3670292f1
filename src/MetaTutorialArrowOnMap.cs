/*
 * Shows the map tutorial arrow and its dialog, and locks the map, only for a player with nothing
 * equipped, a positive tutorial counter and enough money for the first item. Otherwise Awake
 * deactivates both objects.
 */
using System.Linq;
using Profile;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MetaTutorialArrowOnMap : MonoBehaviour
{
    [SerializeField] private EquipItem firstItem;
    [SerializeField] private GameObject dialog;

    private bool isActive;

    public bool IsActive { get => isActive; set => isActive = value; }

    void Awake()
    {
        var profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance
            .GetActiveProfile<Profile.MegaraPlayerProfile>();

        IsActive = profile.Equip.Count() == 0 && profile.GetPersistentResourceCount("tutorial") > 0 && (int)profile.GetPersistentResourceCount("Money") >= firstItem.Price;

        gameObject.SetActive(IsActive);
        dialog.SetActive(IsActive);

        if (IsActive)
        {
            FindObjectOfType<Map.Map>().Lock();
        }
    }
}
