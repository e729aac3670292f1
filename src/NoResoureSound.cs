/*
 * Plays a sound for no-resource events, starting at most one every 0.2 seconds. Events inside that
 * window are dropped, not queued.
 */
using System.Collections;
using System.Collections.Generic;
using Belmera.Common.Audio;
using Belmera.Common.Events;
using Belmera.Utils.Singleton;
using UnityEngine;

public class NoResoureSound : MonoBehaviour
{
    [SerializeField] private AudioData _noResourceSound;

    private AudioSource _noResourceAudioSource;

    bool isPlaying;

    void Awake()
    {
        SceneSingleton<EventManager>.Instance.AddEventListener<Level.NoResourceEvent>(OnNoResourceEvent);
    }

    IEnumerator PlayWithDelay()
    {
        isPlaying = true;
        _noResourceAudioSource = SceneSingleton<AudioManager>.Instance.PlaySound(null, _noResourceSound);

        // A real-time wait ignores Time.timeScale, so the window still ends while the game is
        // paused.
        yield return new WaitForSecondsRealtime(0.2f);
        isPlaying = false;
    }
    private void OnNoResourceEvent(Level.NoResourceEvent noResourceEvent)
    {
        if (!isPlaying)
            StartCoroutine(PlayWithDelay());
    }

    void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<Level.NoResourceEvent>(OnNoResourceEvent);

        // Only the most recent source is kept, so destruction stops that one.
        if (_noResourceAudioSource != null)
            SceneSingleton<AudioManager>.Instance.StopSound(_noResourceAudioSource);
    }
}
