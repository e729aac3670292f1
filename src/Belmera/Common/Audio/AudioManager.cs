using System.Collections.Generic;
using System.Linq;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Common.Audio
{
    public class AudioManager : SceneSingleton<AudioManager>
    {
        // Each sound source with the volume of the AudioData it plays, before the sound volume.
        private readonly Dictionary<AudioSource, float> _soundSources = new Dictionary<AudioSource, float>();
        private float _musicClipVolume = 1;

        public float SoundVolume { get; private set; } = 1;

        public float MusicVolume { get; private set; } = 1;

        public AudioSource MusicSource { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            MusicSource = gameObject.AddComponent<AudioSource>();
            MusicSource.loop = true;
        }

        public AudioSource PlaySound(AudioSource source, AudioData data)
        {
            if (source == null)
            {
                source = _soundSources.Keys.FirstOrDefault(s => !s.isPlaying) ?? gameObject.AddComponent<AudioSource>();
            }

            _soundSources[source] = data.Volume;
            source.clip = data.Clip;
            source.volume = data.Volume * SoundVolume;
            source.Play();
            return source;
        }

        public void StopSound(AudioSource source)
        {
            source.Stop();
        }

        // Both switch types start the new music at once.
        public void PlayMusic(AudioClip clip, MusicSwitchType type, float volume)
        {
            _musicClipVolume = volume;
            MusicSource.clip = clip;
            MusicSource.volume = volume * MusicVolume;
            MusicSource.Play();
        }

        public void SetSoundVolume(float volume)
        {
            SoundVolume = volume;
            foreach (var source in _soundSources)
            {
                source.Key.volume = source.Value * volume;
            }
        }

        public void SetMusicVolume(float volume)
        {
            MusicVolume = volume;
            MusicSource.volume = _musicClipVolume * volume;
        }
    }
}
