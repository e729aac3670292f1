/*
 * On each pointer click, plays the configured audio through the scene's AudioManager, or logs an
 * error on this object if no audio is set.
 */
using Belmera.Common.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickSound : MonoBehaviour, IPointerClickHandler {
    [SerializeField] AudioData _audioData = null;

    public void OnPointerClick (PointerEventData eventData) {
        if (_audioData != null) Belmera.Utils.Singleton.SceneSingleton<Belmera.Common.Audio.AudioManager>.Instance?.PlaySound(null, _audioData);
        else Debug.LogError("audioData is null", gameObject);
    }
}
