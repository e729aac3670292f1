using System.Collections.Generic;
using Belmera.Common.Profiles;

namespace Profile
{
    /// <summary>
    /// The player's saved progress and settings; public properties, so the save writes and reads them.
    /// </summary>
    public class MegaraPlayerProfile : PlayerProfile
    {
        private const string DEFAULT_NAME = "Player";

        public int GameMode { get; set; }
        public float MusicVolume { get; set; } = 1;
        public float SoundVolume { get; set; } = 1;
        public bool Fullscreen { get; set; } = true;
        public bool SystemCursor { get; set; }
        public Dictionary<EquipPart, string> Equip { get; set; } = new Dictionary<EquipPart, string>();
        public Dictionary<string, LevelResult> LevelResults { get; set; } = new Dictionary<string, LevelResult>();

        /// <summary>
        /// Makes the saved profile active, or a new one when nothing is saved yet.
        /// </summary>
        public static void Initialize()
        {
            if (ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>() == null)
            {
                ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(DEFAULT_NAME);
            }
        }

        /// <summary>
        /// The level's result, kept from now on; an unplayed level gets an empty one.
        /// </summary>
        public LevelResult GetLevelResult(string levelScene)
        {
            if (!LevelResults.TryGetValue(levelScene, out var result))
            {
                result = new LevelResult { LevelName = levelScene };
                LevelResults[levelScene] = result;
            }

            return result;
        }

        public void ResetAllResults()
        {
            LevelResults.Clear();
        }
    }
}
