using System.IO;
using Belmera.Utils.Singleton;
using Newtonsoft.Json;
using UnityEngine;

namespace Belmera.Common.Profiles
{
    public class ProfileManager : SceneSingleton<ProfileManager>
    {
        private const string ActiveProfileFile = "active_profile.txt";

        // The root object carries its runtime type, so a subclass profile round-trips whatever T reads it.
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented
        };

        private PlayerProfile _activeProfile;

        private static string ActiveProfilePath => Path.Combine(Application.persistentDataPath, ActiveProfileFile);

        public T GetActiveProfile<T>() where T : PlayerProfile
        {
            if (_activeProfile == null && File.Exists(ActiveProfilePath))
            {
                _activeProfile = Load<T>(File.ReadAllText(ActiveProfilePath));
            }

            return _activeProfile as T;
        }

        public void SetActiveProfile<T>(string playerName) where T : PlayerProfile, new()
        {
            if (_activeProfile == null || _activeProfile.PlayerName != playerName)
            {
                _activeProfile = Load<T>(playerName) ?? new T { PlayerName = playerName };
            }

            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(ProfilePath(playerName), JsonConvert.SerializeObject(_activeProfile, typeof(PlayerProfile), JsonSettings));
            File.WriteAllText(ActiveProfilePath, playerName);
        }

        private static T Load<T>(string playerName) where T : PlayerProfile
        {
            string path = ProfilePath(playerName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), JsonSettings) : null;
        }

        private static string ProfilePath(string playerName)
        {
            return Path.Combine(Application.persistentDataPath, playerName + ".json");
        }
    }
}
