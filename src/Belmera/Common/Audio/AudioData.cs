/*
 * Asset holding an audio clip and a playback volume, which defaults to 1; both are read-only from
 * outside.
 */
using UnityEngine;

namespace Belmera.Common.Audio
{
    public class AudioData : ScriptableObject
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1;

        public AudioClip Clip => _clip;

        public float Volume => _volume;
    }
}
