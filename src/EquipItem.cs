/*
 * Defines a purchasable equipment item and keeps its state in the active profile's persistent
 * resource counts. Buy writes 1 under the asset's name, which IsBought reads back. Select adds one
 * to a counter keyed by the Set name, sets the passive ability's count to 1, stores this item's
 * name in the profile's Equip slot for its Part and raises SelectHandler. UnSelect undoes the
 * counter and ability changes. LoadSprites is an editor button that fills the sprite fields from
 * spriteList by name.
 */
using System.Collections.Generic;
using System.Linq;
using Profile;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using EasyButtons;
using UnityEngine;

[CreateAssetMenu(fileName = "new Equip Item", menuName = "Equip item")]
public class EquipItem : ScriptableObject
{
    [SerializeField] public int Price;
    [SerializeField] public Resource PassiveAbility;
    [SerializeField] public Set Set;
    [SerializeField] public EquipPart Part;
    [Space]
    [SerializeField] public Sprite BoughtIconSprite, LockedIconSprite;
    [SerializeField] public Sprite SpriteForWindow;
    [SerializeField] public Sprite[] BigButtonSprites;
    [SerializeField] public Sprite DollSprite;
    /// <summary>
    /// This field is not serialized, so it lives only in the loaded asset's memory. It stops
    /// repeated Select or UnSelect calls from moving the set counter more than once.
    /// </summary>
    private bool isSelected;
    public bool IsBought => (int)SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().GetPersistentResourceCount(name) == 1;
    public static System.Action<EquipItem> BuyHandler, SelectHandler;

    public void Buy()
    {
        SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().SavePersistentResourceCount(name, 1);
        BuyHandler?.Invoke(this);
    }
    public void Select()
    {
        if (isSelected)
        {
            return;
        }
        var profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        float count = profile.GetPersistentResourceCount(Set.ToString());
        profile.SavePersistentResourceCount(Set.ToString(), count + 1);
        if (PassiveAbility)
        {
            profile.SavePersistentResourceCount(PassiveAbility.name, 1);
        }
        // UnSelect leaves this entry in place; selecting another item of the same Part replaces
        // it.
        profile.Equip[Part] = name;
        isSelected = true;
        SelectHandler?.Invoke(this);
    }
    public void UnSelect()
    {
        if (isSelected)
        {
            var profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
            float count = profile.GetPersistentResourceCount(Set.ToString());
          
            profile.SavePersistentResourceCount(Set.ToString(), count - 1);

            if(PassiveAbility)
            {
                profile.SavePersistentResourceCount(PassiveAbility.name, 0);
            }
            isSelected = false;
        }    
    }
    /// <summary>
    /// Editor-only source for LoadSprites, which picks sprites by their names.
    /// </summary>
    [SerializeField] private ScriptableSpriteList spriteList;
    [Button]
    public void LoadSprites()
    {
        foreach (var item in spriteList.SpriteList)
        {
            string spriteName = item.name;
            bool setCheck = spriteName.Contains(Set.ToString().ToLower());

            // Matching is case-sensitive against the lowercased Set and Part names. The checks run
            // in order, so a name containing both big and normal goes to SpriteForWindow.
            if (spriteName.Contains(Part.ToString().ToLower()) && setCheck)
            {
                if(spriteName.Contains("big"))
                {
                    SpriteForWindow = item;
                }

                else if(spriteName.Contains("locked"))
                {
                    LockedIconSprite = item;
                }

                else if(spriteName.Contains("normal"))
                {
                    BoughtIconSprite = item;
                }
            }
        }
        string hoverName = Part.ToString().ToLower();
        // Button sprite names put the Set's index plus one after a 0. For example, Set index 1
        // with Part Body gives chestarmor02_btn_hover, because Body uses the chestarmor prefix
        // instead of its Part name.
        hoverName += "0" + ((int)Set + 1).ToString() + "_btn_hover";

        string normalName = Part.ToString().ToLower();
        normalName += "0" + ((int)Set + 1).ToString() + "_btn_normal";

        string pressedName = Part.ToString().ToLower();
        pressedName += "0" + ((int)Set + 1).ToString() + "_btn_pressed";

        if(Part == EquipPart.Body)
        {
            hoverName = "chestarmor0" + ((int)Set + 1).ToString() + "_btn_hover";
            normalName = "chestarmor0" + ((int)Set + 1).ToString() + "_btn_normal";
            pressedName = "chestarmor0" + ((int)Set + 1).ToString() + "_btn_pressed";
        }

        List<Sprite> sprites = new List<Sprite>();
        try
        {
            // ToArray()[0] throws when a name has no match. The catch then logs and leaves
            // BigButtonSprites unchanged, so the three sprites are set together or not at all.
            sprites.Add(spriteList.SpriteList.Where(s => s.name == hoverName).ToArray()[0]);
            sprites.Add(spriteList.SpriteList.Where(s => s.name == normalName).ToArray()[0]);
            sprites.Add(spriteList.SpriteList.Where(s => s.name == pressedName).ToArray()[0]);
            BigButtonSprites = sprites.ToArray();
        }
        catch
        {
            Debug.LogError(":(");
        }
    }
}
