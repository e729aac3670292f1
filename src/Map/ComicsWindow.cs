/*
 * Shows one localized caption per UpdateText call, hides itself on Skip and plays its sound on
 * PlaySound.
 */
using System.Collections.Generic;
using Belmera.Common.Audio;
using Belmera.Common.Localization;
using TMPro;
using UnityEngine;

namespace Map
{
    // Its animation calls UpdateText for each next caption.
    public class ComicsWindow : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private List<string> _captionKeys;
        [SerializeField] private AudioData _sound;

        private int _caption;

        public void UpdateText()
        {
            // _caption only grows, so with 3 keys, calls one to three show keys 0 to 2 and every
            // later call does nothing.
            if (_caption < _captionKeys.Count)
            {
                _text.SetText(LocalizationManager.Instance.GetString(_captionKeys[_caption++]));
            }
        }

        public void Skip()
        {
            gameObject.SetActive(false);
        }

        public void PlaySound()
        {
            AudioManager.Instance.PlaySound(null, _sound);
        }
    }
}
