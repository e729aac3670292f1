/*
 * Writes the persistent count of resourceName, read once at Start, as "current/total" into the
 * label.
 */
using Profile;
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

public class HiddenObjectCounter : MonoBehaviour
{
    [SerializeField]
	private TextMeshProUGUI counter;

    [SerializeField]
    private string resourceName = "HiddenObject";

    private void Start()
    {
        // Total is fixed at 40, so 12 found shows "12/40".
        var total = 40;
        var current = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().GetPersistentResourcesCount(resourceName);
        counter.SetText(current.ToString() + "/" + total);
    }
}
