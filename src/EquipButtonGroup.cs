/*
 * Keeps a single selected item for one equipment part among its buttons and shows it on a large
 * icon button. Start waits two frames, registers the serialized buttons, restores the item saved
 * in the profile for this part, then raises InitHandler. After that, ShopWindow selections for the
 * same part move the selection through SetSelected, which raises UpdateHandler each time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.UI;

public class EquipButtonGroup : MonoBehaviour
{
    public static Action InitHandler;
    public static Action UpdateHandler;
    [SerializeField] private Image icon;
    [SerializeField] private SetIcon setIcon;
    [SerializeField] private List<EquipButton> equipBtns;

    private List<EquipButton> equipButtons;
    /// <summary>
    /// This takes the part of the first button added, so all buttons are expected to share one
    /// part.
    /// </summary>
    private EquipPart part;
    private EquipItem currentEquipItem;

    public EquipItem CurrentEquipItem { get => currentEquipItem; set => currentEquipItem = value; }

    private void Awake()
    {
        ShopWindow.ItemSelectedHandler += OnItemSelected;
        equipButtons = new List<EquipButton>();
    }

    private IEnumerator Start()
    {
        // Waiting two frames lets every other Start of the first frame run before buttons are read
        // and selection is restored.
        yield return null;
        yield return null;
        foreach (var btn in equipBtns)
        {
            AddToList(btn);
        }
        LoadSelectedItem();
        InitHandler?.Invoke();
    }

    private void LoadSelectedItem()
    {
        Profile.MegaraPlayerProfile profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();
        // With no item saved for this part, nothing is selected and CurrentEquipItem stays null.
        if (!profile.Equip.ContainsKey(part))
        {
            return;
        }
        string itemName = profile.Equip[part];
        foreach (var btn in equipButtons)
        {
            // Saved items are matched by asset name, not by reference.
            if (btn.EquipItem.name == itemName)
            {
                SetSelected(btn);
                setIcon.SetSet(btn.EquipItem.Set);
                return;
            }
        }
    }

    private void OnItemSelected(EquipItem obj)
    {
        // Selection events come for every part, so groups for other parts ignore them.
        if (obj.Part != part)
        {
            return;
        }

        foreach (var btn in equipButtons)
        {
            if (btn.EquipItem == obj)
            {
                SetSelected(btn);
                setIcon.SetSet(btn.EquipItem.Set);
                return;
            }
        }
    }

    public void AddToList(EquipButton button)
    {
        // A duplicate button is ignored, so the first one added still sets the part.
        if (equipButtons.Contains(button))
        {
            return;
        }
        if (equipButtons.Count == 0)
        {
            part = button.EquipItem.Part;
        }
        equipButtons.Add(button);
    }

    internal void SetSelected(EquipButton selectedButton)
    {
        foreach (EquipButton button in equipButtons)
        {
            if (button != selectedButton)
            {
                button.SetUnselected();
                continue;
            }

            CurrentEquipItem = button.EquipItem;
            button.SetSelected();
            // BigButtonSprites needs at least three entries: index 1 is the normal sprite, 0 the
            // highlighted one and 2 the pressed one.
            icon.sprite = button.EquipItem.BigButtonSprites[1];
            var iconButton = icon.GetComponent<Button>();
            var spriteState = iconButton.spriteState;
            spriteState.highlightedSprite = button.EquipItem.BigButtonSprites[0];
            spriteState.pressedSprite = button.EquipItem.BigButtonSprites[2];
            iconButton.spriteState = spriteState;
        }
        UpdateHandler?.Invoke();
    }

    public Set GetSelectedItemSet()
    {
        if (!CurrentEquipItem)
        {
            // With no current item, Set.Empty is returned.
            return Set.Empty;
        }

        return CurrentEquipItem.Set;
    }

    private void OnDestroy()
    {
        ShopWindow.ItemSelectedHandler -= OnItemSelected;
    }
}
