/*
 * Disables the bonus level button unless the active profile holds its meta resource. It also swaps
 * the button's image for a sprite matching the stars earned on its level scene. Hovering shows the
 * bonus-level tooltip. Both profile reads happen once, in Start.
 */
using Level;
using Profile;
using Belmera.Common.Profiles;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BonusLevelButton : MonoBehaviour ,IPointerEnterHandler
{
    [SerializeField] private string _levelScene;
    [SerializeField] private Resource _metaResource;
    [SerializeField] private Sprite _stars0Sprite;
    [SerializeField] private Sprite _stars1Sprite;
    [SerializeField] private Sprite _stars2Sprite;
    [SerializeField] private Sprite _stars3Sprite;
    [SerializeField] private Sprite _stars4Sprite;

    private Button _button;

    public string LevelScene => _levelScene;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        Tooltip.Instance.Show("bonus_level", LevelScene, gameObject);
    }

    private void Start()
    {
        _button = GetComponent<Button>();
        if (_metaResource != null)
        {
            var hasMetaResource = (int) ProfileManager.Instance
                .GetActiveProfile<MegaraPlayerProfile>()
                .GetPersistentResourceCount(_metaResource.name) > 0;

            // The &= can only turn the button off, so a button already non-interactable stays that
            // way even when the resource is held.
            _button.interactable &= hasMetaResource;
        }

        var res = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().GetLevelResult(_levelScene);
        // A level that is not complete keeps the image it already has.
        if (!res.Complete) return;

        var image = GetComponent<Image>();

        // Thresholds are checked from highest down: StarsCount 3 fails > 3, passes > 2 and gets
        // the three-star sprite. Anything above 3 gets the four-star sprite, and zero or less the
        // zero-star one.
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
