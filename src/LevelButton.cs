/*
 * Map button for a level, built on LevelCheck. On a level-unlock notification it becomes
 * interactable when the base's ActiveAfterLevel equals its scene. If that level is complete, it
 * then shows a sprite for the stars earned. Hovering shows one of three tooltips: for an ordinary
 * level, an unlocked bonus level or a locked bonus level. Leaving the button force-hides the
 * tooltip.
 */
using Level;
using Map;
using Profile;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelButton : LevelCheck, IPointerEnterHandler , IPointerExitHandler
{
    [SerializeField] private string _levelScene;
    [SerializeField] private Resource _metaResource;
    [SerializeField] private Sprite _stars0Sprite;
    [SerializeField] private Sprite _stars1Sprite;
    [SerializeField] private Sprite _stars2Sprite;
    [SerializeField] private Sprite _stars3Sprite;
    [SerializeField] private Sprite _stars4Sprite;
    [SerializeField] private Sprite _stars5Sprite;
    [SerializeField] private int _bonusLevelNum;


    public string LevelScene => _levelScene;

    /// <summary>
    /// Any scene name containing "bonus" in any letter case counts as a bonus level.
    /// </summary>
    public bool IsBonus => _levelScene.ToLower().Contains("bonus");
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_levelScene.ToLower().Contains("bonus"))
        {
            if(Button.interactable)
                Tooltip.Instance.Show("bonus_level",LevelScene , gameObject);
            else
                Tooltip.Instance.Show(LocalizationManager.Instance.GetString(string.Format("UI_bonus_level{0}_block",_bonusLevelNum)) , gameObject);
            return;
        }
        Tooltip.Instance.Show("level",LevelScene , gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Tooltip.Instance.ForceHide();
    }

    protected override void OnLevelUnlock(LevelUnlockEvent levelUnlockEvent = null)
    {
        // Returning before the base call means an inactive or disabled button skips the base
        // handler's work as well.
        if (!isActiveAndEnabled) return;
        
        base.OnLevelUnlock(levelUnlockEvent);
        
        if (ActiveAfterLevel == _levelScene)
        {
            Button.interactable = true;
        }

        var res = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().GetLevelResult(_levelScene);
        if (!res.Complete) return;

        var image = GetComponent<Image>();

        // Same descending thresholds as the bonus button with one more tier: five or more stars
        // gets the five-star sprite, zero or less the zero-star one.
        if (res.StarsCount > 4)
        {
            image.sprite = _stars5Sprite;
            return;
        }
        if (res.StarsCount > 3)
        {
            image.sprite = _stars4Sprite;
            return;
        }

        if (res.StarsCount > 2)
        {
            image.sprite = _stars3Sprite;
            return;
        }

        if (res.StarsCount > 1)
        {
            image.sprite = _stars2Sprite;
            return;
        }

        if (res.StarsCount > 0)
        {
            image.sprite = _stars1Sprite;
            return;
        }

        image.sprite = _stars0Sprite;
    }
}
