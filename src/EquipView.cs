/*
 * Shows one equipment piece on the character only while it is the chosen item for its part. Start
 * checks the profile's saved item, and later select events for the same part show this view and
 * hide its siblings.
 */
using Belmera.Utils.Singleton;
using UnityEngine;

public class EquipView : MonoBehaviour
{  
    [SerializeField] private EquipItem item;
    public EquipItem Item { get => item; set => item = value; }

    private void Awake()
    {
        EquipItem.SelectHandler += OnItemSelected;
    }

    private void Start()
    {
        // Awake subscribes first so selections made while the object is inactive still reach
        // OnItemSelected.
        gameObject.SetActive(IsSavedItem());
    }

    private void OnItemSelected(EquipItem selectedItem)
    {
        if (selectedItem.Part == Item.Part)
        {
            // Views for the same part get the same event, so exactly those whose item matches stay
            // active.
            gameObject.SetActive(Item == selectedItem);
        }
    }

    private bool IsSavedItem()
    {
        Profile.MegaraPlayerProfile profile =  SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();
        if (!profile.Equip.ContainsKey(item.Part))
        {
            // With nothing saved for the part, only the view whose item has Set.Empty is shown,
            // the default piece.
            return Item.Set == Set.Empty;
        }
        string itemName = profile.Equip[item.Part];
        return item.name == itemName;
    }

    private void OnDestroy()
    {
        EquipItem.SelectHandler -= OnItemSelected;
    }
}
