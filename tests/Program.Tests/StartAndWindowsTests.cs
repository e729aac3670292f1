/*
 * These xUnit tests drive a simulated Unity host through start-up and UI behaviour: the splash,
 * the window stack, options, dialogs, localized text, tooltips, sounds and comics. They check
 * component state, log lines and the saved profile.json. Each test first resets the world with
 * Scene.Fresh or Scene.WithManagers. It then builds only the objects it needs, passing serialized
 * private fields as name/value pairs. Time moves through EngineHost.Run, in seconds, or
 * Scene.Frames, in frames, so the order of calls and the durations passed are the expected
 * timings. Static switches such as Cheats.Enabled and Options.TutorialChangeHandler are put back
 * by the tests that change them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belmera.Common;
using Belmera.Common.Audio;
using Belmera.Common.Events;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Common.SceneManagement;
using Belmera.Game.LevelObject;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using GameCursor;
using Level;
using Map;
using Newtonsoft.Json;
using Profile;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class StartAndWindowsTests
    {
        /// <summary>
        /// Splash sequence without a cheat file: the first logo, a click that fades to the next
        /// logo, then a delayed switch to Main.
        /// </summary>
        [Fact]
        public void J01_Splash_ShownInOrderClickCutsShortThenMain()
        {
            Scene.Fresh();
            Cheats.Enabled = false;
            var logo = BuildSplash(out var splash);
            EngineHost.Run(1);
            // The first sprite is kept so the change after the click can be detected by reference.
            var first = logo.sprite;

            Assert.NotNull(first);
            Assert.Equal(1f, logo.rectTransform.rect.width);
            Assert.Contains("Error: Program", EngineHost.Logs);
            Assert.NotEmpty(Directory.GetFiles(Application.persistentDataPath));
            // After the click, the logo is mid-fade at 0.1 s and shows a different sprite at 0.3
            // s. Its width then equals the 1920-wide canvas set up in BuildSplash.
            splash.ClickSplash();
            EngineHost.Run(0.1f);
            Assert.InRange(logo.color.a, 0.3f, 0.7f);
            EngineHost.Run(0.2f);
            Assert.NotSame(first, logo.sprite);
            Assert.Equal(1920f, logo.rectTransform.rect.width);
            // The runs add up to 3.2 s, at which point the logo is opaque but no scene is active
            // yet. Main is loaded by 4.4 s.
            EngineHost.Run(1.9f);
            Assert.Equal(1f, logo.color.a);
            Assert.Equal("", EngineHost.ActiveScene);
            EngineHost.Run(1.2f);

            Assert.Equal("Main", EngineHost.ActiveScene);
            Assert.False(Cheats.Enabled);
        }

        /// <summary>
        /// Cheats should be on when the marker file exists, and blank trailing lines in the splash
        /// config must not stop the sequence.
        /// </summary>
        [Fact]
        public void J01_CheatFileAndBlankConfigLine_CheatsOnSplashesRun()
        {
            Scene.Fresh();
            Cheats.Enabled = false;
            string assets = Path.Combine(Application.persistentDataPath, "StreamingAssets");
            // The bundled StreamingAssets tree is copied into the persistent folder, keeping
            // relative paths, so that files can be added and changed there without touching the
            // source tree.
            foreach (string file in Directory.GetFiles(Path.Combine(Scene.Root, "StreamingAssets"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(assets, Path.GetRelativePath(Path.Combine(Scene.Root, "StreamingAssets"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.WriteAllText(Path.Combine(assets, "MegaraWantsToCheat"), "");
            // Appends two empty lines to config.csv to check that blank rows are skipped.
            File.AppendAllText(Path.Combine(assets, "Splash", "config.csv"), "\n\n");
            // Redirects the host's streaming-assets and data paths to the copied folder and the
            // persistent folder.
            EngineHost.SetPaths(assets, Application.persistentDataPath);

            BuildSplash(out _);
            // Cheats are enabled as soon as the splash is built, before any time has passed.
            Assert.True(Cheats.Enabled);
            EngineHost.Run(6.3f);

            Assert.Equal("Main", EngineHost.ActiveScene);
            // Clears the static flag so later tests start with cheats off.
            Cheats.Enabled = false;
        }

        /// <summary>
        /// Windows stack: a newer window hides older ones, closing one re-shows the one below, and
        /// Escape only clicks the escape button when no window is open.
        /// </summary>
        [Fact]
        public void J03_WindowStack_ShowCloseAndEscapeOnlyWithoutWindow()
        {
            Scene.Fresh();
            var black = Scene.Make<BlackRect>();
            var a = MakeWindow<Window>();
            var b = MakeWindow<Window>();
            var guides = MakeWindow<GuidesListWindow>();
            var escape = Scene.Object("Escape");
            Scene.Add<Button>(escape);
            Scene.Add<EscapeButton>(escape);
            int clicks = 0;
            // Counts how many times the escape button's onClick fires.
            escape.GetComponent<Button>().onClick.AddListener(() => clicks++);

            a.Show();
            // Showing the first window leaves the BlackRect object inactive.
            Assert.False(black.gameObject.activeSelf);
            b.Show();
            // Ten frames let the show transition finish before scale and visibility are checked.
            Scene.Frames(10);
            Assert.Same(b, Window.CurrentWindow);
            Assert.False(Inner(a).activeSelf);
            Assert.Equal(new Vector3(1, 1, 1), Inner(b).transform.localScale);
            guides.Show();
            Assert.Same(guides, Window.CurrentWindow);
            // A GuidesListWindow opens on top without hiding the window beneath it.
            Assert.True(Inner(guides).activeSelf && Inner(b).activeSelf);
            EngineHost.PressKey(KeyCode.Escape);
            Scene.Frames(1);
            // With a window open, Escape does not reach the escape button.
            Assert.Equal(0, clicks);

            guides.Close();
            Scene.Frames(10);
            Assert.Same(b, Window.CurrentWindow);
            Assert.False(Inner(guides).activeSelf);
            guides.Show();
            // Showing the window again starts it at full scale straight away.
            Assert.Equal(Vector3.one, Inner(guides).transform.localScale);
            guides.Close();
            Scene.Frames(10);
            b.Close();
            Scene.Frames(10);
            Assert.Same(a, Window.CurrentWindow);
            Assert.True(Inner(a).activeSelf);
            a.Close();
            Scene.Frames(10);
            Assert.Null(Window.CurrentWindow);
            EngineHost.PressKey(KeyCode.Escape);
            Scene.Frames(1);

            // Once the stack is empty, Escape produces exactly one click.
            Assert.Equal(1, clicks);
        }

        /// <summary>
        /// Each options change is written to profile.json and applied at once, and Discard restores
        /// both the saved and the applied values.
        /// </summary>
        [Fact]
        public void J04_Options_ChangesSavedAndApplied_DiscardRestores()
        {
            var profile = Scene.WithManagers();
            profile.SoundVolume = 0.3f;
            profile.MusicVolume = 0.6f;
            // The cursor toggle reads as the inverse of SystemCursor, so true here shows as off.
            profile.SystemCursor = true;
            var options = BuildOptions(out var cursor);
            // A one-shot sound source and the manager's own music source, used to check volumes.
            var sound = AudioManager.Instance.PlaySound(null, Sound());
            var music = AudioManager.Instance.GetComponent<AudioSource>();

            options.Show();
            Assert.Equal(0.3f, Control<Slider>(options, "_soundSlider").value);
            Assert.Equal(0.6f, Control<Slider>(options, "_musicSlider").value);
            Assert.False(Control<Toggle>(options, "_cursorToggle").isOn);
            Assert.True(Control<Toggle>(options, "_fullscreenToggle").isOn);
            Control<Toggle>(options, "_fullscreenToggle").isOn = false;
            options.OnFullscreenChange();
            Assert.False(Saved().Fullscreen);
            Assert.False(Screen.fullScreen);
            options.OnSoundChange(0.5f);
            options.OnMusicChange(0.25f);
            Control<Toggle>(options, "_cursorToggle").isOn = true;
            options.OnCursorChange();
            // The saved SystemCursor turns false when the toggle is turned on, and the custom
            // cursor object becomes active.
            Assert.Equal((0.5f, 0.25f, false), (Saved().SoundVolume, Saved().MusicVolume, Saved().SystemCursor));
            Assert.Equal((0.5f, 0.25f, true), (sound.volume, music.volume, cursor.activeSelf));

            options.Discard();
            Scene.Frames(10);

            var saved = Saved();
            Assert.Equal((0.3f, 0.6f, true, true), (saved.SoundVolume, saved.MusicVolume, saved.SystemCursor, saved.Fullscreen));
            // Discard closes the window. The cursor object is inactive again because SystemCursor
            // is back to true.
            Assert.Equal((0.3f, 0.6f, false, true), (sound.volume, music.volume, cursor.activeSelf, Screen.fullScreen));
            Assert.Null(Window.CurrentWindow);

            // An AudioManager created after a scene switch must pick up the restored volumes from
            // the profile.
            Scene.SwitchScene(() => Scene.Make<AudioManager>());
            Scene.Frames(1);
            Assert.Equal((0.3f, 0.6f), (AudioManager.Instance.PlaySound(null, Sound()).volume, AudioManager.Instance.GetComponent<AudioSource>().volume));
        }

        /// <summary>
        /// Turning the tutorial on is saved at once. The handler is raised only after the
        /// confirmation window is closed.
        /// </summary>
        [Fact]
        public void J04_TutorialOn_AskedFirstThenHandlerRaised_ResetAndSave()
        {
            var profile = Scene.WithManagers();
            // Requests the Level1 result before the reset. The test then expects the saved
            // LevelResults to be empty.
            profile.GetLevelResult("Level1");
            var options = BuildOptions(out _);
            var saver = Scene.Make<ProfileSaver>();
            var raised = new List<bool>();
            // The handler records each raised value and is cleared at the end of the test.
            Options.TutorialChangeHandler = raised.Add;

            options.Show();
            Control<Toggle>(options, "_tutorialToggle").isOn = true;
            options.OnTutorialChange();
            Assert.Equal(1f, Saved().GetPersistentResourceCount("tutorial"));
            options.CloseWithEnabledTutor();
            // CloseWithEnabledTutor first opens the confirmation window and does not raise the
            // handler yet.
            Assert.Same(Scene.Get<Window>(options, "_tutorConfirmationsWindow"), Window.CurrentWindow);
            Assert.Empty(raised);
            options.Close();
            Assert.Equal(new[] { true }, raised);
            options.ResetProfileProgress();
            saver.SaveProfile();

            Assert.Empty(Saved().LevelResults);
            Options.TutorialChangeHandler = null;
        }

        /// <summary>
        /// A DialogWindow sets its label to the given message and toggles its own GameObject.
        /// </summary>
        [Fact]
        public void J05_DialogWindow_ShowsTextThenCloses()
        {
            Scene.Fresh();
            var label = Scene.Make<TextMeshProUGUI>();
            var dialog = Scene.Make<DialogWindow>("textLabel", label);
            dialog.gameObject.SetActive(false);

            dialog.Show("Not enough money");
            Assert.True(dialog.gameObject.activeSelf);
            Assert.Equal("Not enough money", label.text);
            dialog.Close();

            Assert.False(dialog.gameObject.activeSelf);
        }

        /// <summary>
        /// The localized value for this key contains a line break, which must reach the mesh text
        /// as "\n".
        /// </summary>
        [Fact]
        public void J06_LocalizedText_KeyGivesTextWithLineBreak()
        {
            Scene.WithManagers();

            var text = LocalizedText("UI_bonus_level1_block");

            Assert.Equal("Bonus level 1 is locked.\nFind its hidden object to open it.", text.text);
        }

        /// <summary>
        /// An empty key must replace the preset "old" text with an empty string.
        /// </summary>
        [Fact]
        public void J06_LocalizedText_EmptyKey_Empty()
        {
            Scene.WithManagers();

            Assert.Equal("", LocalizedText("").text);
        }

        /// <summary>
        /// A tooltip area shows its key's text and moves the shared tooltip window to the area's
        /// position. ComicsButton uses its own text.
        /// </summary>
        [Fact]
        public void J07_Tooltips_ShownLocalizedOnEnterHiddenOnExit()
        {
            Scene.WithManagers();
            var window = Scene.Object("TooltipWindow");
            var text = Scene.Make<TextMeshProUGUI>();
            Scene.Make<Tooltip>("_window", window, "_text", text);
            var area = Scene.Make<TooltipArea>("localizationKey", "application_name");
            area.transform.position = new Vector3(4, 2, 0);
            var comics = Scene.Make<ComicsButton>();

            area.OnPointerEnter(null);
            Assert.Equal(("Program", new Vector3(4, 2, 0)), (text.text, window.transform.position));
            area.OnPointerExit(null);
            Assert.False(window.activeSelf);
            comics.OnPointerEnter(null);
            Assert.True(window.activeSelf);
            Assert.Equal("Show the comics", text.text);
            comics.OnPointerExit(null);

            Assert.False(window.activeSelf);
        }

        /// <summary>
        /// Covers click sounds, delayed scene music, no-resource sounds and events, and SoundEnable
        /// restoring the listener volume.
        /// </summary>
        [Fact]
        public void J08_Sounds_ClickMusicNoResourceAndEnable()
        {
            Scene.WithManagers();
            var audio = Scene.Make<AudioManager>();
            var musicSource = audio.GetComponent<AudioSource>();
            var click = Scene.Make<ButtonClickSound>("_audioData", Sound());
            var music = new AudioClip();
            Scene.Make<CustomSceneMusic>("_musicClip", music, "_musicVolume", 0.7f);
            var noResource = Scene.Make<NoResoureSound>("_noResourceSound", Sound());
            AudioListener.volume = 0;
            Scene.Make<SoundEnable>();
            Assert.Equal(1f, AudioListener.volume);
            // Counts playing child sources of the manager, leaving out the music source.
            int Playing() => audio.GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying && s != musicSource);
            var gold = Scene.Asset<Resource>("Gold");
            // The level starts with 2 gold and the task costs 5, so every press on the house lacks
            // gold.
            Scene.RunningLevel("_initialResources", new List<ResourceValue> { new ResourceValue { Resource = gold, Count = 2 } });
            var fix = Scene.Asset<Task>("Fix", "_cost", new List<ResourceValue> { new ResourceValue { Resource = gold, Count = 5 } });
            var house = Scene.Make<LevelObject>("_initialState", "Idle", "_states",
                new List<LevelObjectState> { new LevelObjectState { Name = "Idle", Tasks = new List<Task> { fix } } });
            var lacking = new List<Resource>();
            EventManager.Instance.AddEventListener<NoResourceEvent>(e => lacking.Add(e.Target));
            // Simulates a mouse press on the house by sending OnMouseDown.
            void NoResource() => house.gameObject.SendMessage("OnMouseDown");

            click.OnPointerClick(null);
            Assert.Equal(1, Playing());
            // With timeScale at 0, the music is still off at 0.46 s and playing at 0.52 s. This
            // shows its delay does not depend on scaled time.
            Time.timeScale = 0;
            EngineHost.Run(0.46f);
            Assert.False(musicSource.isPlaying);
            EngineHost.Run(0.06f);
            Assert.Equal((music, 0.7f, true), (musicSource.clip, musicSource.volume, musicSource.isPlaying));
            NoResource();
            NoResource();
            // Two quick presses give two playing sources, and a third appears once 0.22 s has
            // passed. Destroying the NoResoureSound object removes one.
            Assert.Equal(2, Playing());
            EngineHost.Run(0.22f);
            NoResource();
            Assert.Equal(3, Playing());
            Object.Destroy(noResource.gameObject);
            Scene.Frames(1);

            Assert.Equal(2, Playing());
            // The event fires on every press, whatever sounds played.
            Assert.Equal(new[] { gold, gold, gold }, lacking);
        }

        /// <summary>
        /// A ButtonClickSound with no audio data logs exactly one error and nothing else.
        /// </summary>
        [Fact]
        public void J08_ButtonClickSound_NoSound_LogsError()
        {
            Scene.Fresh();

            Scene.Make<ButtonClickSound>().OnPointerClick(null);

            Assert.Equal(new[] { "Error: audioData is null" }, EngineHost.Logs);
        }

        /// <summary>
        /// Comics step through the window's caption keys in order, play its sound and close it.
        /// Meanwhile the scene music is not playing after 0.6 s.
        /// </summary>
        [Fact]
        public void J09_Comics_ReachComicsWindow_SceneMusicHeld()
        {
            Scene.WithManagers();
            var audio = Scene.Make<AudioManager>();
            var text = Scene.Make<TextMeshProUGUI>();
            var sound = Sound();
            var window = Scene.Make<ComicsWindow>("_text", text, "_sound", sound,
                "_captionKeys", new List<string> { "application_name", "UI_show_comics" });
            var comics = Scene.Make<Comics>();
            Scene.Make<CustomSceneMusic>("_musicClip", new AudioClip());

            comics.UpdateText();
            Assert.Equal("Program", text.text);
            comics.UpdateText();
            Assert.Equal("Show the comics", text.text);
            comics.PlaySound();
            Assert.Contains(audio.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip == sound.Clip);
            comics.Close();
            Assert.False(window.gameObject.activeSelf);
            EngineHost.Run(0.6f);

            Assert.False(audio.GetComponent<AudioSource>().isPlaying);
        }

        /// <summary>
        /// Builds the splash hierarchy: profile and scene managers, a factory for the Main scene, a
        /// 1920-wide canvas with a logo Image child, and a SplashManager bound to that image.
        /// </summary>
        private static Image BuildSplash(out SplashManager splash)
        {
            Scene.Add<ProfileManager>(Scene.Object("ProfileManager"));
            Scene.Add<SceneSwitcher>(Scene.Object("SceneSwitcher"));
            EngineHost.RegisterScene("Main", () => Scene.Object("Map"));
            var canvas = Scene.Object("Splash");
            canvas.AddComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1920);
            var logo = Scene.Object("Logo", canvas);
            logo.AddComponent<RectTransform>();
            var image = Scene.Add<Image>(logo);
            splash = Scene.Add<SplashManager>(canvas, "_logo", image);
            Scene.Add<LocalizationManager>(Scene.Object("LocalizationManager"));
            return image;
        }

        /// <summary>
        /// Each window gets its own inner object, inactive from the start. The "_window" pair is
        /// appended so that the caller's fields are kept.
        /// </summary>
        private static T MakeWindow<T>(params object[] fields) where T : Window
        {
            var inner = Scene.Object("Inner");
            inner.SetActive(false);
            return Scene.Make<T>(fields.Concat(new object[] { "_window", inner }).ToArray());
        }

        /// <summary>
        /// Reads back the inner object injected by MakeWindow.
        /// </summary>
        private static GameObject Inner(Window w) => Scene.Get<GameObject>(w, "_window");

        /// <summary>
        /// Creates the managers that Options works with. The cursor object is returned so tests can
        /// watch its activeSelf. The confirmation window is itself built by MakeWindow.
        /// </summary>
        private static Options BuildOptions(out GameObject cursor)
        {
            Scene.Make<AudioManager>();
            Scene.Make<ScreensizeManager>();
            cursor = Scene.Object("Cursor");
            Scene.Make<CursorManager>("_customCursor", cursor);
            Scene.Make<BlackRect>();
            return MakeWindow<Options>("_tutorConfirmationsWindow", MakeWindow<Window>(), "_soundSlider", Scene.Make<Slider>(),
                "_musicSlider", Scene.Make<Slider>(), "_fullscreenToggle", Scene.Make<Toggle>(),
                "_tutorialToggle", Scene.Make<Toggle>(), "_cursorToggle", Scene.Make<Toggle>());
        }

        private static T Control<T>(Options options, string field) => Scene.Get<T>(options, field);

        /// <summary>
        /// Reads profile.json from disk on every call, so assertions see what was actually saved.
        /// </summary>
        private static MegaraPlayerProfile Saved()
        {
            string file = Path.Combine(Application.persistentDataPath, "profile.json");
            return JsonConvert.DeserializeObject<MegaraPlayerProfile>(File.ReadAllText(file));
        }

        /// <summary>
        /// Each call makes a separate AudioData asset with a new clip.
        /// </summary>
        private static AudioData Sound() => Scene.Asset<AudioData>("Click", "_clip", new AudioClip());

        /// <summary>
        /// The object stays inactive while its components and fields are set, then is activated.
        /// The preset "old" text shows whether the localized component overwrote it.
        /// </summary>
        private static TextMeshProUGUI LocalizedText(string key)
        {
            var go = Scene.Object("Text");
            go.SetActive(false);
            var text = Scene.Add<TextMeshProUGUI>(go, "_text", "old");
            Scene.Add<LocalizedTextMesh>(go, "_localizationKey", key);
            go.SetActive(true);
            return text;
        }
    }
}
