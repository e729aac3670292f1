// Host side: plays the Unity engine's part (frames, scenes, input, logs) for the stand-in; not a Unity type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly List<string> GuiClicks = new List<string>();
        internal static int Frame;

        private static readonly List<Object> s_pendingDestroys = new List<Object>();
        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static string s_pendingScene;
        private static bool s_inStep;

        public static List<string> Logs { get; } = new List<string>();

        internal const int ScreenWidth = 1920;

        internal const string ProductName = "Program";

        public static Dictionary<string, int> PlayerPrefs { get; } = new Dictionary<string, int>();

        public static string ActiveScene { get; private set; } = "";

        public static float Time => UnityEngine.Time.time;

        internal static string StreamingAssetsPath { get; private set; } =
            Path.Combine(Environment.CurrentDirectory, "StreamingAssets");

        internal static string PersistentDataPath { get; private set; } =
            Path.Combine(Path.GetTempPath(), "Program");

        public static void SetPaths(string streamingAssetsPath, string persistentDataPath)
        {
            StreamingAssetsPath = streamingAssetsPath;
            PersistentDataPath = persistentDataPath;
        }

        public static void Step(float deltaTime)
        {
            s_inStep = true;
            // Unity's Component.tag can also be set, but here it is read-only, so a tag can only
            // be changed through the GameObject.
            try
            {
                Frame++;
                // No Time.maximumDeltaTime cap applies here, so a large step passes through whole,
                // unlike Unity, which limits deltaTime.
                UnityEngine.Time.deltaTime = deltaTime * UnityEngine.Time.timeScale;
                UnityEngine.Time.timeAsDouble += UnityEngine.Time.deltaTime;
                UnityEngine.Time.realtimeAsDouble += deltaTime;

                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb._destroyed && mb._enabledState && !mb._started)
                    {
                        mb.RunStart();
                    }
                }
                Coroutine.ResumeFixedUpdate();
                // Unlike Unity, no FixedUpdate or LateUpdate messages are sent: each step sends
                // only Update and then OnGUI.
                SendToStarted("Update");
                Coroutine.ResumeFrame();
                try
                {
                    DG.Tweening.DOTween.Advance(UnityEngine.Time.deltaTime);
                }
                catch (Exception e)
                {
                    LogException(e);
                }
                // Unity calls OnGUI several times a frame, once per GUI event such as Layout and
                // Repaint, but here it runs once per step.
                SendToStarted("OnGUI");
                Coroutine.ResumeEndOfFrame();
                ProcessDestroys();
                if (s_pendingScene != null)
                {
                    string scene = s_pendingScene;
                    s_pendingScene = null;
                    LoadSceneNow(scene);
                }
            }
            finally
            {
                Keys.Clear();
                GuiClicks.Clear();
                s_inStep = false;
            }
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int steps = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < steps; i++)
            {
                Step(dt);
            }
        }

        public static void PressKey(KeyCode key) => Keys.Add(key);

        public static void ClickGUI(string text) => GuiClicks.Add(text);

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

        public static void SetField(object target, string fieldName, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, flags);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().FullName, fieldName);
        }

        public static void Reset()
        {
            DestroyAll();
            Coroutine.Running.Clear();
            s_scenes.Clear();
            s_pendingScene = null;
            ActiveScene = "";
            DG.Tweening.DOTween.Clear();
            Keys.Clear();
            GuiClicks.Clear();
            Logs.Clear();
            PlayerPrefs.Clear();
            Frame = 0;
            UnityEngine.Time.timeAsDouble = 0;
            UnityEngine.Time.realtimeAsDouble = 0;
            UnityEngine.Time.deltaTime = 0;
            UnityEngine.Time.timeScale = 1;
            Random.Reseed();
            Screen.fullScreen = true;
        }

        internal static void LoadScene(string name)
        {
            if (s_inStep)
            {
                s_pendingScene = name;
            }
            else
            {
                LoadSceneNow(name);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_pendingDestroys.Contains(obj))
            {
                s_pendingDestroys.Add(obj);
            }
        }

        internal static void Log(string entry)
        {
            Logs.Add(entry);
        }

        internal static void LogException(Exception e)
        {
            Log($"Exception: {e.GetType().Name}: {e.Message}");
        }

        private static void LoadSceneNow(string name)
        {
            if (!s_scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been registered.");
                return;
            }
            DestroyAll();
            ActiveScene = name;
            build();
        }

        private static void DestroyAll()
        {
            foreach (GameObject go in GameObjects.ToArray())
            {
                if (go.transform.parent is null)
                {
                    go.DestroyNow();
                }
            }
            foreach (GameObject go in GameObjects.ToArray())
            {
                go.DestroyNow();
            }
            s_pendingDestroys.Clear();
        }

        private static void ProcessDestroys()
        {
            while (s_pendingDestroys.Count > 0)
            {
                Object obj = s_pendingDestroys[0];
                s_pendingDestroys.RemoveAt(0);
                switch (obj)
                {
                    case GameObject go:
                        go.DestroyNow();
                        break;
                    case Transform _:
                        Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                        break;
                    case Component c:
                        GameObject.DestroyComponent(c);
                        break;
                    default:
                        obj._destroyed = true;
                        break;
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (Component c in Components)
            {
                if (c is MonoBehaviour mb)
                {
                    result.Add(mb);
                }
            }
            return result;
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb._destroyed && mb._enabledState && mb._started)
                {
                    mb.SendEngineMessage(message);
                }
            }
        }
    }
}
