/*
 * Applies the active profile's Fullscreen setting to the screen each time CheckScreenSize is
 * called.
 */
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using Profile;
using UnityEngine;

public class ScreensizeManager : SceneSingleton<ScreensizeManager>
{
    public void CheckScreenSize()
    {
        Screen.fullScreen = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().Fullscreen;
    }
}
