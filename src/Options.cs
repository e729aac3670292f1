/*
 * Options window that snapshots the profile's settings in Show. Each control applies its change at
 * once to the active profile and to the audio, screen or cursor manager. Every write is followed
 * by SetActiveProfile with the current player's name. The tutorial flag is stored as the
 * persistent resource "tutorial", 1 or 0. Close compares it with the snapshot and raises
 * TutorialChangeHandler if it changed, while Discard restores the snapshot before closing.
 */
using System;
using GameCursor;
using Profile;
using Belmera.Common.Audio;
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.UI;

public class Options : Window
{

    [SerializeField] private Window _tutorConfirmationsWindow;
    [SerializeField] private Slider _soundSlider;
    [SerializeField] private Slider _musicSlider;
    [SerializeField] private Toggle _fullscreenToggle;
    [SerializeField] private Toggle _tutorialToggle;
    [SerializeField] private Toggle _cursorToggle;

    /// <summary>
    /// Snapshot written in Show, read back by Discard, Close and CloseWithEnabledTutor.
    /// </summary>
    private bool _initialFullscreen;
    private bool _initialTutorial;
    private bool _initialCursor;
    private float _initialSound;
    private float _initialMusic;


    public static Action<bool> TutorialChangeHandler;
    
    public override void Show()
    {
        base.Show();
        
        //store initial options
        
        var profile = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();
        
        _initialMusic = profile.MusicVolume;
        _initialSound = profile.SoundVolume;
        _initialFullscreen = profile.Fullscreen;
        _initialCursor = profile.SystemCursor;
        // Any stored count above float.Epsilon counts as tutorial on.
        _initialTutorial = profile.GetPersistentResourceCount("tutorial") > float.Epsilon;
        
        //init sliders
        
        _soundSlider.value = _initialSound;
        _musicSlider.value = _initialMusic;
        
        //init toggles
        
        _fullscreenToggle.isOn = _initialFullscreen;
        _tutorialToggle.isOn = _initialTutorial;
        // The cursor toggle is inverted: on means SystemCursor is false.
        _cursorToggle.isOn = !_initialCursor;
    }

    public void OnSoundChange(float value)
    {
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().SoundVolume = value;
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
        AudioManager.Instance.SetSoundVolume(value);
    }

    public void OnMusicChange(float value)
    {
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().MusicVolume = value;
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
        AudioManager.Instance.SetMusicVolume(value);
    }
    
    public void OnFullscreenChange()
    {
        // Compared before the write, so CheckScreenSize runs only when the value really changes.
        var fullscreenChanged = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().Fullscreen != _fullscreenToggle.isOn;
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().Fullscreen = _fullscreenToggle.isOn;
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
        
        if(!fullscreenChanged) return;
        
        // auto fullscreen and resolution selecting
        ScreensizeManager.Instance.CheckScreenSize();

    }

    public void OnTutorialChange()
    {
        // Saved as 1 or 0 to match the > float.Epsilon test in Show and Close.
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().SavePersistentResourceCount("tutorial" , _tutorialToggle.isOn ? 1 : 0);
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
    }

    public void OnCursorChange()
    {
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().SystemCursor = !_cursorToggle.isOn;
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
        
        CursorManager.Instance.UpdateSystemCursor();
    }
    
    public void ResetProfileProgress()
    {
        ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().ResetAllResults();
    }

    public void Discard()
    {
        var profile = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();

        // Fullscreen is not restored with the others; it is written only below, when it differs.
        profile.SoundVolume = _initialSound;
        profile.MusicVolume = _initialMusic;
        profile.SystemCursor = _initialCursor;
        //tutorial triggered apart of other options, unlike others discardable options
        profile.SavePersistentResourceCount("tutorial" , _initialTutorial ? 1 : 0);
        
        AudioManager.Instance.SetSoundVolume(_initialSound);
        AudioManager.Instance.SetMusicVolume(_initialMusic);
        CursorManager.Instance.UpdateSystemCursor();
        
        //prevent unnecessary screen flash on options discard 
        if (_initialFullscreen != ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().Fullscreen)
        {
            profile.Fullscreen = _initialFullscreen;
            ScreensizeManager.Instance.CheckScreenSize();
        }
        
        // One SetActiveProfile call follows all the restored values.
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().PlayerName);
        
        // The tutorial count was just restored to the snapshot, so Close finds no change and
        // raises no tutorial event on discard.
        Close();
    }

    public void CloseWithEnabledTutor()
    {
        // Only when the tutorial was off at Show, the toggle is now on and a confirmation window
        // is set does this open that window. In that case the options window stays open.
        if (!_initialTutorial && _tutorialToggle.isOn && _tutorConfirmationsWindow != null)
        {
            _tutorConfirmationsWindow.Show();
            return;
        }

        Close();
    }
    
    public override void Close()
    {
        var profile = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();
        
        if (_initialTutorial != (profile.GetPersistentResourceCount("tutorial") > float.Epsilon))
        {
            // Passes the toggle's state, not the stored count.
            TutorialChangeHandler?.Invoke(_tutorialToggle.isOn);
        }

        base.Close();
    }
}
