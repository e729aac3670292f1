using System.IO;
using Belmera.Utils.Singleton;
using Newtonsoft.Json;
using UnityEngine;

namespace Belmera.Common.Profiles
{
    public class ProfileManager : SceneSingleton<ProfileManager>
    {
        // The saved profile carries its runtime type, so the game's profile comes back whatever T reads it.
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        private PlayerProfile _activeProfile;

        private static string SavePath => Path.Combine(Application.persistentDataPath, "profile.json");

        public T GetActiveProfile<T>() where T : PlayerProfile
        {
            if (_activeProfile == null && File.Exists(SavePath))
            {
                _activeProfile = JsonConvert.DeserializeObject<PlayerProfile>(File.ReadAllText(SavePath), JsonSettings);
            }

            return _activeProfile as T;
        }

        // Writes the active profile, or a new one when the name is not the active profile's.
        public void SetActiveProfile<T>(string playerName) where T : PlayerProfile, new()
        {
            if (_activeProfile?.PlayerName != playerName)
            {
                _activeProfile = new T { PlayerName = playerName };
            }

            Save();
        }

        // What changed in memory lives on: the next scene's manager reads it from the save.
        protected override void OnDestroy()
        {
            if (_activeProfile != null)
            {
                Save();
            }

            base.OnDestroy();
        }

        private void Save()
        {
            File.WriteAllText(SavePath, JsonConvert.SerializeObject(_activeProfile, typeof(PlayerProfile), JsonSettings));
        }
    }
}
