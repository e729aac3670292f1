/*
 * Player profile holding display, cursor, equipment and per-level result settings; Initialize
 * makes a default profile active when there is none.
 */
using System.Collections.Generic;
using Belmera.Common.Profiles;

namespace Profile
{
    // Public properties, so the save writes and reads them.
    public class MegaraPlayerProfile : PlayerProfile
    {
        private const string DEFAULT_NAME = "Player";

        public int GameMode { get; set; }
        /// <summary>
        /// A new profile starts fullscreen.
        /// </summary>
        public bool Fullscreen { get; set; } = true;
        public bool SystemCursor { get; set; }
        public Dictionary<EquipPart, string> Equip { get; set; } = new Dictionary<EquipPart, string>();
        public Dictionary<string, LevelResult> LevelResults { get; set; } = new Dictionary<string, LevelResult>();

        public static void Initialize()
        {
            // Creates the profile named by DEFAULT_NAME only when no profile is active, so an
            // existing one is kept.
            if (ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>() == null)
            {
                ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(DEFAULT_NAME);
            }
        }

        // An unplayed level gets an empty result, kept, so callers can fill it in.
        public LevelResult GetLevelResult(string levelScene)
        {
            if (!LevelResults.TryGetValue(levelScene, out var result))
            {
                LevelResults[levelScene] = result = new LevelResult();
            }

            return result;
        }

        public void ResetAllResults()
        {
            // Clears every level result and leaves the other settings alone.
            LevelResults.Clear();
        }
    }
}
