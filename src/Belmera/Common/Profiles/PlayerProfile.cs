/*
 * Per-player volumes and name, plus a table of persistent resource counts by name in which unknown
 * names count as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belmera.Common.Profiles
{
    public class PlayerProfile
    {
        public string PlayerName { get; set; }

        public float MusicVolume { get; set; } = 1;

        public float SoundVolume { get; set; } = 1;

        public Dictionary<string, float> PersistentResources { get; set; } = new Dictionary<string, float>();

        public float GetPersistentResourceCount(string name)
        {
            return PersistentResources.TryGetValue(name, out float count) ? count : 0;
        }

        public void SavePersistentResourceCount(string name, float value)
        {
            PersistentResources[name] = value;
        }

        public int GetPersistentResourcesCount(string prefix)
        {
            // Sums every entry whose name starts with prefix, compared ordinally, then truncates:
            // A1 = 2.5 and A2 = 1 give 3 for prefix A.
            return (int)PersistentResources.Where(r => r.Key.StartsWith(prefix, StringComparison.Ordinal)).Sum(r => r.Value);
        }
    }
}
