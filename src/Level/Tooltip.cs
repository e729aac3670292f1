using System.Linq;
using Belmera.Common.Localization;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

namespace Level
{
    /// <summary>
    /// The scene's one tooltip, shown at the object that asked for it.
    /// </summary>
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

        /// <summary>
        /// A level's tooltip: the localized kind and the number in the scene name, so "level" and
        /// "Level3" give "Level 3".
        /// </summary>
        public void Show(string kind, string levelScene, GameObject owner)
        {
            var number = new string(levelScene.Where(char.IsDigit).ToArray());
            Show($"{LocalizationManager.Instance.GetString(kind)} {number}", owner);
        }

        public void ForceHide()
        {
            _window.SetActive(false);
        }
    }
}
