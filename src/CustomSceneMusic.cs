/*
 * Plays custom music for the scene. Half a second of real time after Start, it plays the
 * configured clip with its switch type and volume, unless a Comics object exists at that moment.
 */
using Belmera.Common.Audio;
using Belmera.Utils.Singleton;
using System.Collections;
using UnityEngine;

/// <summary>
/// Кастомная музыка на сцене
/// </summary>
public class CustomSceneMusic : MonoBehaviour
{
    [SerializeField] private AudioClip _musicClip = null;
    [SerializeField] private float _musicVolume = 0;
    [SerializeField] private MusicSwitchType _musicSwitchType;

    private IEnumerator Start()
    {
        // Real-time wait, so it still ends if Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.5f);
        if (!FindObjectOfType<Comics>())
        {
            SceneSingleton<AudioManager>.Instance.PlayMusic(_musicClip, _musicSwitchType, _musicVolume);
        }
        
    }
}
