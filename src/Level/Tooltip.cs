/*
 * Scene-wide tooltip that puts the text in the window, moves the window to the owner's world
 * position and shows it until ForceHide.
 */
using System.Linq;
using Belmera.Common.Localization;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

namespace Level
{
    public class Tooltip : SceneSingleton<Tooltip>
    {
        [SerializeField] private GameObject _window;
        [SerializeField] private TextMeshProUGUI _text;

        public void Show(string text, GameObject owner)
        {
            _text.text = text;
            _window.transform.position = owner.transform.position;
            _window.SetActive(true);
        }

        // "level" and "Level3" give "Level 3".
        public void Show(string kind, string levelScene, GameObject owner)
        {
            // Keeps every digit in order, so "Level3" gives "3" and "Lv1b2" gives "12".
            var number = new string(levelScene.Where(char.IsDigit).ToArray());
            Show($"{LocalizationManager.Instance.GetString(kind)} {number}", owner);
        }

        public void ForceHide()
        {
            _window.SetActive(false);
        }
    }
}
