/*
 * Makes its button interactable only while the active profile marks the level named by
 * _activeAfterLevel complete, and rechecks this on every LevelUnlockEvent.
 */
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Profile;
using UnityEngine;
using UnityEngine.UI;

namespace Map
{
    public class LevelCheck : MonoBehaviour
    {
        [SerializeField] private string _activeAfterLevel;

        public Button Button => GetComponent<Button>();
        public string ActiveAfterLevel => _activeAfterLevel;

        private void Start()
        {
            EventManager.Instance.AddEventListener<LevelUnlockEvent>(OnLevelUnlock);
            // Applies the state once at start, before any event arrives.
            OnLevelUnlock();
        }

        private void OnDestroy()
        {
            EventManager.Instance?.RemoveEventListener<LevelUnlockEvent>(OnLevelUnlock);
        }

        protected virtual void OnLevelUnlock(LevelUnlockEvent levelUnlockEvent = null)
        {
            // GetLevelResult stores an empty result for a level never played, so this check adds
            // an entry to the profile.
            Button.interactable = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>()
                .GetLevelResult(_activeAfterLevel).Complete;
        }
    }
}
