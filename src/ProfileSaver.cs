/*
 * Passes the active player profile's own name back to SetActiveProfile, re-applying the profile
 * that is already active.
 */
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using UnityEngine;

public class ProfileSaver : MonoBehaviour
{
    public void SaveProfile()
    {
        SceneSingleton<ProfileManager>.Instance.SetActiveProfile<Profile.MegaraPlayerProfile>(SceneSingleton<ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>().PlayerName);
    }
}
