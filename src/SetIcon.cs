/*
 * Switches an Image between two sprites, depending on whether the set passed to Show equals the
 * set this icon was given through SetSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetIcon : MonoBehaviour
{
    [SerializeField] private Sprite _enabledSprite;
    [SerializeField] private Sprite _disabledSprite;
    [SerializeField] private Image _icon;
    private Set _set = Set.Empty;
    
    public void SetSet(Set set = Set.Empty)
    {
        _set = set;
    }

    public void Show(Set set)
    {
        // Until SetSet is called, the icon holds Set.Empty, so it shows the enabled sprite only
        // when Set.Empty itself is shown.
        if (set == _set)
        {
            _icon.sprite = _enabledSprite;
        }
        else
        {
            _icon.sprite = _disabledSprite;
        }
    }
}
