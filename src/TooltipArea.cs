/*
 * Shows a localized tooltip while the pointer is over this object and hides it when the pointer
 * leaves, using the scene's Tooltip and LocalizationManager singletons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Belmera.Utils.Singleton;
using Belmera.Common.Localization;
using Level;

public class TooltipArea : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	#region Fields

	[SerializeField]
	private string localizationKey;

	#endregion

	#region Public methods

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The key is turned into text on every enter, and this gameObject is passed along with the
		// text.
		SceneSingleton<Tooltip>.Instance.Show(SceneSingleton<LocalizationManager>.Instance.GetString(localizationKey), gameObject);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		SceneSingleton<Tooltip>.Instance.ForceHide();
	}

	#endregion
}
