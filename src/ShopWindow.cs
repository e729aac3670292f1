/*
 * Drives a shop item popup. Show fills in the title, description, set name, price and picture for
 * an EquipItem, refreshes every set indicator and icon, and then opens the window. The single
 * button buys the item if it is not owned and selects it if it is, then closes the window. Money
 * is cached from the active profile's persistent resource and read again on every Show. Buying
 * subtracts the price, saves the new balance, marks the item bought and announces the purchase
 * through the static handlers and an event.
 */
using System.Collections.Generic;
using Profile;
using Belmera.Common.Events;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class ShopWindow : MonoBehaviour
{
    
    /// <summary>
    /// This handler is static, so listeners subscribe without a reference to the window. It is
    /// raised with the item on every selection, including the selection that follows a purchase.
    /// </summary>
    public static Action<EquipItem> ItemSelectedHandler;
    /// <summary>
    /// Raised once per purchase, before ItemSelectedHandler fires for the same item.
    /// </summary>
    public static Action            ItemBoughtHandler;
    

    [SerializeField] private Resource                        moneyResource;
    [SerializeField] private TextMeshProUGUI           title;
    [SerializeField] private TextMeshProUGUI           description;
    [SerializeField] private TextMeshProUGUI           setName;
    [SerializeField] private TextMeshProUGUI           price;
    [SerializeField] private Image                     itemImage;
    [SerializeField] private Button                    button;
    [SerializeField] private GameObject                window;
    [SerializeField] private GameObject                buyText;
    [SerializeField] private GameObject                equipText;
    [SerializeField] private Sprite[]                  buyButtonSprites;
    [SerializeField] private Sprite[]                  selectButtonSprites;
    [SerializeField] private List<SetIndicator>        setIndicators;
    [SerializeField] private List<SetIcon>             setIcons;
    private                         EquipItem                  currentItem;
    private                         MegaraPlayerProfile        profile;
    private                         int                        money;

    private void Awake()
    {
        // Writes zero as the persistent count of every Set value in the active profile. Set has at
        // least the Empty member, so profile is always assigned here before Start reads it.
        foreach (Set value in Enum.GetValues(typeof(Set)))
        {
            profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
            profile.SavePersistentResourceCount(value.ToString(), 0);
        }

        Debug.LogError("Reset");
    }

    void Start()
    {
        button.onClick.AddListener(OnButtonClick);
        // Gives the starting balance. Show reads it again, so changes made between openings are
        // picked up.
        money = (int) profile.GetPersistentResourceCount(moneyResource.name);
    }

    private void OnButtonClick()
    {
        // An owned item is only selected. An unowned item is bought, and Buy selects it as well.
        if (currentItem.IsBought)
        {
            Select();
        }
        else
        {
            Buy();
        }

        // The window closes after either action. UpdateButton keeps the button clickable only when
        // the item is affordable or already owned.
        Close();
    }

    public void Show(EquipItem equipItem)
    {
        money = (int) profile.GetPersistentResourceCount(moneyResource.name);
        currentItem = equipItem;
        title.SetText(LocalizationManager.Instance.GetString(currentItem.name));
        // When the item has no passive ability, ?. passes null as the key. A null or empty result
        // is written as an empty description.
        string text = LocalizationManager.Instance.GetString(currentItem.PassiveAbility?.name);
        if (string.IsNullOrEmpty(text))
        {
            description.SetText("");
        }
        else
        {
            description.SetText(text);
        }
        // The key is the set enum's name followed by "Set"; for example, a set value X is looked
        // up as "XSet".
        setName.SetText(LocalizationManager.Instance.GetString(equipItem.Set + "Set"));
        price.SetText(currentItem.Price.ToString());
        itemImage.sprite = currentItem.SpriteForWindow;
        // UpdateButton depends on currentItem and money, so it must run after both are set above.
        UpdateButton();
        foreach (SetIndicator setIndicator in setIndicators)
        {
            setIndicator.Show(currentItem.Set);
        }
        foreach (SetIcon setIcon in setIcons)
        {
            setIcon.Show(currentItem.Set);
        }
        window.SetActive(true);
    }

    private void UpdateButton()
    {
        // Starts from the button's current state, so fields not set below keep their old values.
        SpriteState spriteState = button.spriteState;
        
        if (currentItem.IsBought)
        {
            // In the owned state, selectButtonSprites must hold at least three sprites. Index 1
            // also serves as the button's normal image.
            spriteState.highlightedSprite = selectButtonSprites[0];
            spriteState.pressedSprite     = selectButtonSprites[1];
            spriteState.selectedSprite    = selectButtonSprites[2];
            button.image.sprite           = selectButtonSprites[1];
        }
        else
        {
            // In the buy state, buyButtonSprites needs four sprites, the fourth being the disabled
            // look. The owned branch leaves disabledSprite as it was before.
            spriteState.highlightedSprite = buyButtonSprites[0];
            spriteState.pressedSprite     = buyButtonSprites[1];
            spriteState.selectedSprite    = buyButtonSprites[2];
            spriteState.disabledSprite    = buyButtonSprites[3];
            button.image.sprite           = buyButtonSprites[1];
        }

        button.spriteState = spriteState;
        buyText.SetActive(!currentItem.IsBought);
        price.gameObject.SetActive(!currentItem.IsBought);
        equipText.SetActive(currentItem.IsBought);
        // For example, with a price of 100, 80 money and the item not owned, the button is
        // disabled. Once the item is owned, the button is always clickable.
        button.interactable = money >= currentItem.Price || currentItem.IsBought;
    }

    private void Buy()
    {
        // No balance check happens here. Buy depends on UpdateButton having disabled the button
        // whenever money is less than Price.
        money -= currentItem.Price;
        profile.SavePersistentResourceCount(moneyResource.name, money);
        currentItem.Buy();
        ItemBoughtHandler?.Invoke();
        // Select runs after currentItem.Buy, so selection listeners see the item already bought.
        // UpdateButton then switches the button to its equip look.
        Select();
        UpdateButton();
        // Signals a NeedChange resource event that carries an empty ResourceValue.
        SceneSingleton<EventManager>.Instance.DispatchEvent(new ResourceValueEvent(ResourceValueEventType.NeedChange, new ResourceValue()));
    }

    private void Select()
    {
        ItemSelectedHandler?.Invoke(currentItem);
    }

    public void Close()
    {
        window.SetActive(false);
    }
}
