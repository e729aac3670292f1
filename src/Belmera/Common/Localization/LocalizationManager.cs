/*
 * Loads the English strings from Localization/en.txt under the streaming assets path into a
 * key-to-text table when the scene singleton wakes, and looks texts up there. The editor variant
 * rereads the file on every call.
 */
using System.Collections.Generic;
using System.IO;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Common.Localization
{
    public class LocalizationManager : SceneSingleton<LocalizationManager>
    {
        private Dictionary<string, string> _strings;

        // The file is read before Instance is set, so a live instance is an inited one.
        public static bool IsInited => Instance != null;

        protected override void Awake()
        {
            _strings = Load();
            base.Awake();
        }

        public string GetString(string key)
        {
            return Find(_strings, key);
        }

        public static string GetStringInEditor(string key)
        {
            return Find(Load(), key);
        }

        private static string Find(Dictionary<string, string> strings, string key)
        {
            // A missing or null key gives an empty string instead of throwing.
            return key != null && strings.TryGetValue(key, out string text) ? text : "";
        }

        private static Dictionary<string, string> Load()
        {
            var strings = new Dictionary<string, string>();
            string path = Path.Combine(Application.streamingAssetsPath, "Localization", "en.txt");
            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf(';');
                // The separator test comes first: an empty line has no ';', so it is skipped
                // before line[0] could fail.
                if (separator < 0 || line[0] == '#')
                {
                    continue;
                }

                // Splits at the first ';' only, so "Title;A;B" maps Title to "A;B"; a later line
                // with the same key overwrites it.
                strings[line.Substring(0, separator)] = line.Substring(separator + 1);
            }

            return strings;
        }
    }
}
