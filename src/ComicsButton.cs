/*
 * Shows the localized "UI_show_comics" tooltip anchored to this object while the pointer is over
 * it, and hides it when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ComicsButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
		Belmera.Utils.Singleton.SceneSingleton<Level.Tooltip>.Instance.Show(Belmera.Common.Localization.LocalizationManager.Instance.GetString("UI_show_comics"), gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // ForceHide is used on exit instead of a normal hide.
        Belmera.Utils.Singleton.SceneSingleton<Level.Tooltip>.Instance.ForceHide();
    }

}
