/*
 * Runs the startup splash sequence. Awake activates the profile, waits for localization so it can
 * set the window title, and checks for a cheats flag file. Start reads Splash/config.csv from
 * StreamingAssets into a queue of image names, durations and stretch flags. LoadSplashes turns
 * every queued file into a sprite, and then ShowNextSplash dequeues each one, fades it in and out,
 * and finally switches to the Main scene. A click fades the logo out and restarts loading for the
 * rest of the queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DG.Tweening;
using Profile;
using Belmera.Common;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Common.SceneManagement;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour
{
    [SerializeField]
    private Image _logo;

    private Queue<SplashImage> _splashes;
    private Coroutine          _splashCoroutine;
    /// <summary>
    /// False during the 0.2 s fade after a click, so clicks made in that time are ignored until
    /// loading restarts.
    /// </summary>
    private bool               _canSkip;

    class SplashImage
    {
        public string ImageName;
        public float  Duration;
        public Sprite Image;
        public bool   Stretch;
    }

    public const string MAIN_SCENE = "Main";

    void Awake()
    {
        _canSkip = true;

        MegaraPlayerProfile.Initialize();

        // Sets the currently active profile as active again, looked up by its own player name.
        ProfileManager.Instance.SetActiveProfile<MegaraPlayerProfile>(ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>()
                                                                                    .PlayerName);

        StartCoroutine(WaitLocalizationLoad());
        // The file only needs to exist to enable cheats; its contents are never read.
        if (File.Exists(Path.Combine(Application.streamingAssetsPath, "MegaraWantsToCheat")))
        {
            Cheats.Enabled = true;
        }
    }

    private IEnumerator WaitLocalizationLoad()
    {
        // Polls once per frame until the manager instance exists and reports that it is
        // initialized.
        while (LocalizationManager.Instance == null || !LocalizationManager.IsInited)
        {
            yield return null;
        }

        // Waits one more frame before any strings are read.
        yield return null;
        Debug.LogError(LocalizationManager.Instance.GetString("application_name"));
        WindowsSetTitle.SetWindowTitle(LocalizationManager.Instance.GetString("application_name"));
    }

    private void Start()
    {
        string        path    = Path.Combine(Application.streamingAssetsPath, "Splash");
        string        cfgFile = Path.Combine(path, "config.csv");
        // File.ReadAllLines throws if config.csv is missing, and in that case no splash is shown.
        string[]      lines   = File.ReadAllLines(cfgFile);

        _splashes = new Queue<SplashImage>();
        foreach (string line in lines)
        {
            // Empty lines and lines starting with # are skipped.
            if (string.IsNullOrEmpty(line) || line[0] == '#')
            {
                continue;
            }

            // Each line needs at least three fields in the form name;seconds;flag, for example
            // "logo.png;2.5;true". Fewer fields or values that cannot be parsed throw an
            // exception. The invariant culture makes the decimal separator a dot on every locale.
            string[]    fields = line.Split(';');
            SplashImage splash = new SplashImage()
                                 {
                                     ImageName = fields[0],
                                     Duration  = float.Parse(fields[1], CultureInfo.InvariantCulture),
                                     Stretch   = bool.Parse(fields[2])
                                 };
            _splashes.Enqueue(splash);
        }

        _splashCoroutine = StartCoroutine(LoadSplashes(_splashes));
    }

    private IEnumerator LoadSplashes(IEnumerable<SplashImage> splashes)
    {
        foreach (SplashImage splash in splashes)
        {
            WWW w = new WWW($"file://{Path.Combine(Application.streamingAssetsPath, $"Splash/{splash.ImageName}")}");
            yield return w;
            // This 1x1 texture is a placeholder that LoadImageIntoTexture resizes to the loaded
            // image.
            Texture2D t = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            w.LoadImageIntoTexture(t);
            // Vector2.zero sets the sprite's pivot at its bottom-left corner.
            splash.Image = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.zero);
        }

        // Showing starts only after every image still in the queue has loaded. _splashCoroutine
        // now points at the show loop, so a click can stop that loop.
        _splashCoroutine = StartCoroutine(ShowNextSplash());
    }

    public void ClickSplash()
    {
        if (!_canSkip)
        {
            return;
        }

        _canSkip = false;
        // The handle is null until Start has launched loading.
        if (_splashCoroutine != null)
        {
            StopCoroutine(_splashCoroutine);
        }

        StartCoroutine(ShowNextSplashClick());
    }

    private IEnumerator ShowNextSplashClick()
    {
        _logo.DOFade(0, 0.2f);
        yield return new WaitForSeconds(0.2f);
        // Loads the sprites again for whatever is still queued. A splash that was already dequeued
        // is not shown again, so this skips forward. A click made during the first load, before
        // any dequeue, only restarts the loading.
        _splashCoroutine = StartCoroutine(LoadSplashes(_splashes));
        _canSkip         = true;
    }

    IEnumerator ShowNextSplash()
    {
        while (_splashes.Count > 0)
        {
            SplashImage splash = _splashes.Dequeue();
            _logo.sprite = splash.Image;
            if (splash.Stretch)
            {
                // Stretch sizes the logo to this object's RectTransform, which requires this
                // component to sit on a UI element.
                _logo.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (transform as RectTransform).rect.width);
                _logo.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (transform as RectTransform).rect.height);
            }
            else
            {
                _logo.SetNativeSize();
            }

            _logo.color = Color.white;
            _logo.DOFade(1, 0.5f);
            // Each splash stays for its configured Duration in seconds. After that, one second
            // covers the 0.5 s fade-out plus a pause.
            yield return new WaitForSeconds(splash.Duration);
            _logo.DOFade(0, 0.5f);
            yield return new WaitForSeconds(1);
        }

        // Reached only once the queue is empty.
        SceneSwitcher.Instance.SwitchScene(MAIN_SCENE);
    }
    
}
