/*
 * Shows the icon only when its parent Button is interactable and the active profile's count of the
 * object's resource, truncated to int, is exactly 1; otherwise it deactivates the icon's own
 * object in Start.
 */
using Profile;
using Belmera.Common.Profiles;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.UI;

public class HiddenObjectIcon : MonoBehaviour
{
    [SerializeField] private Resource objectResource;

    private void Start()
    {
        var visible = GetComponentInParent<Button>().interactable;

        visible &= (int) ProfileManager.Instance
            .GetActiveProfile<MegaraPlayerProfile>()
            .GetPersistentResourceCount(objectResource.name) == 1;

        gameObject.SetActive(visible);
    }
}
