/*
 * Plays sound effects and one looping music track. Each is scaled by a global sound or music
 * volume, which Start loads from the active player profile. Sound sources are pooled: an idle
 * source is reused before a new AudioSource component is added. Each pooled source keeps its clip
 * volume so that a later volume change can rescale it. The music source is created in Awake, which
 * SetMusicVolume and PlayMusic rely on.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Common.Audio
{
    public class AudioManager : SceneSingleton<AudioManager>
    {
        // Each sound source with the volume of the AudioData it plays, before the sound volume.
        private readonly Dictionary<AudioSource, float> _soundSources = new Dictionary<AudioSource, float>();
        private AudioSource _musicSource;
        private float _musicClipVolume = 1;
        private float _soundVolume = 1;
        private float _musicVolume = 1;

        protected override void Awake()
        {
            base.Awake();
            _musicSource = gameObject.AddComponent<AudioSource>();
            _musicSource.loop = true;
        }

        // The volumes saved in the active profile, as Options left them.
        private void Start()
        {
            var profile = ProfileManager.Instance.GetActiveProfile<PlayerProfile>();
            SetSoundVolume(profile.SoundVolume);
            SetMusicVolume(profile.MusicVolume);
        }

        // Every caller passes a null source: the sound plays on an idle source of this manager's own.
        public AudioSource PlaySound(AudioSource source, AudioData data)
        {
            // Takes the first stopped source and adds a new component only when every pooled
            // source is busy; nothing here removes a source from the pool.
            source = _soundSources.Keys.FirstOrDefault(s => !s.isPlaying) ?? gameObject.AddComponent<AudioSource>();
            _soundSources[source] = data.Volume;
            source.clip = data.Clip;
            // The heard volume is the clip volume times the sound volume: a clip at 0.5 with sound
            // volume 0.8 plays at 0.4.
            source.volume = data.Volume * _soundVolume;
            source.Play();
            return source;
        }

        public void StopSound(AudioSource source)
        {
            source.Stop();
        }

        public void PlayMusic(AudioClip clip, MusicSwitchType type, float volume)
        {
            _musicClipVolume = volume;
            _musicSource.clip = clip;
            _musicSource.volume = volume * _musicVolume;
            _musicSource.Play();
        }

        public void SetSoundVolume(float volume)
        {
            _soundVolume = volume;
            foreach (var source in _soundSources)
            {
                // Rescales from the stored clip volume rather than the current one, so repeated
                // changes don't compound: that 0.5 clip at a new sound volume of 0.5 plays at
                // 0.25.
                source.Key.volume = source.Value * volume;
            }
        }

        public void SetMusicVolume(float volume)
        {
            _musicVolume = volume;
            // Uses the volume from the last PlayMusic call, which stays 1 until music has been
            // played.
            _musicSource.volume = _musicClipVolume * volume;
        }
    }
}
