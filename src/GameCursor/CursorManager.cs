/*
 * Shows the custom cursor object only while the active profile's SystemCursor is off. This is
 * applied at Start, so UpdateSystemCursor must be called again after that setting changes.
 */
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using Profile;
using UnityEngine;

namespace GameCursor
{
    public class CursorManager : SceneSingleton<CursorManager>
    {
        [SerializeField] private GameObject _customCursor;

        private void Start()
        {
            UpdateSystemCursor();
        }

        public void UpdateSystemCursor()
        {
            _customCursor.SetActive(!ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().SystemCursor);
        }
    }
}
