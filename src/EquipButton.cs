/*
 * A shop button for one EquipItem that shows the item's bought or locked icon and price and opens
 * the shop on click. Start wires the click, subscribes to buy notices and draws the first look by
 * calling OnItemBought with its own item. EquipButtonGroup calls SetSelected and SetUnselected to
 * pass selection to the item and toggle the selector highlight.
 */
using DG.Tweening;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipButton : MonoBehaviour
{
    [SerializeField] private EquipButtonGroup equipButtonGroup;
    [SerializeField] private GameObject selector;
    [SerializeField] private Image itemIcon;
    [SerializeField] private EquipItem equipItem;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private GameObject priceTag;
    private Profile.MegaraPlayerProfile profile;
    private ShopWindow shop;
    public EquipItem EquipItem { get => equipItem; set => equipItem = value; }
    
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
        EquipItem.BuyHandler += OnItemBought;

        profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();
        shop = FindObjectOfType<ShopWindow>();

        // Reusing the buy handler sets the icon and price tag for the item's bought state at load.
        OnItemBought(EquipItem);
        priceText.SetText(EquipItem.Price.ToString());
    }

    private void OnItemBought(EquipItem item)
    {
        // Buy notices can carry any item, so those for other buttons' items are ignored.
        if (item != EquipItem)
        {
            return;
        }

        if (EquipItem.IsBought)
        {
            itemIcon.sprite = EquipItem.BoughtIconSprite;
            priceTag.SetActive(false);
        }
        else
        {
            // A locked item shows its price tag; a bought one hides it.
            itemIcon.sprite = EquipItem.LockedIconSprite;                                                              
            priceTag.SetActive(true);
        }
    }

    private void OnButtonClick()
    {
        // The click opens the shop for this item rather than equipping it.
        shop.Show(EquipItem);
    }

    public void SetSelected()
    {
        equipItem.Select();
        selector.SetActive(true);
    }

    public void SetUnselected()
    {
        equipItem.UnSelect();
        selector.SetActive(false);
    }

    private void OnDestroy()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        EquipItem.BuyHandler -= OnItemBought;
    }
}
