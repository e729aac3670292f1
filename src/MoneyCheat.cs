/*
 * A debug helper that adds 100 to the player's persistent money when P is pressed or the on-screen
 * button is clicked. It is active only when Cheats.Enabled is true at Start.
 */
using Belmera.Common;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MoneyCheat : MonoBehaviour
{
    [SerializeField] private Resource moneyResource;

    private void Start()
    {
        // A disabled component gets neither Update nor OnGUI calls, so both the key and the button
        // need cheats on.
        enabled = Cheats.Enabled;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            GiveMoney();
        }
    }

    public void GiveMoney()
    {
        Profile.MegaraPlayerProfile profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>();

        int cur = (int)profile.GetPersistentResourceCount(moneyResource.name);

        profile.SavePersistentResourceCount(moneyResource.name, cur + 100);
        // The event carries an empty ResourceValue and only prompts listeners, such as
        // PersistentResourceIndicator, to read the counts again.
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.DispatchEvent(new ResourceValueEvent(ResourceValueEventType.CURRENT_COUNT_CHANGED, new ResourceValue()));
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 30), "Add money"))
        {
            GiveMoney();
        }

    }
}
