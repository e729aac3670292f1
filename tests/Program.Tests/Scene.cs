using System;
using System.Collections.Generic;
using System.IO;
using Belmera.Common.Events;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Common.SceneManagement;
using Belmera.Game.NavGraph;
using Level;
using Profile;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Builds scenes on the engine stand-in as the engine's scene loading would: objects are made
    /// inactive, their serialized fields set by name, then activated (Awake, OnEnable).
    /// </summary>
    public static class Scene
    {
        public static readonly string Root = FindRoot();

        /// <summary>A fresh engine with the repo's StreamingAssets and an empty save folder.</summary>
        public static void Fresh()
        {
            EngineHost.Reset();
            string save = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            EngineHost.SetPaths(Path.Combine(Root, "StreamingAssets"), save);
        }

        /// <summary>Fresh engine plus the managers every scene holds, and an initialised profile.</summary>
        public static MegaraPlayerProfile WithManagers()
        {
            Fresh();
            Add<EventManager>(Object("EventManager"));
            Add<ProfileManager>(Object("ProfileManager"));
            Add<LocalizationManager>(Object("LocalizationManager"));
            MegaraPlayerProfile.Initialize();
            return Profile();
        }

        /// <summary>Switches scenes as the map's level button does, to one holding a ProfileManager and what build adds.</summary>
        public static void SwitchScene(Action build = null)
        {
            EngineHost.RegisterScene("Next", () => { Make<ProfileManager>(); build?.Invoke(); });
            Make<SceneSwitcher>().SwitchScene("Next");
        }

        public static MegaraPlayerProfile Profile() => ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();

        /// <summary>An active object, optionally under a parent.</summary>
        public static GameObject Object(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            return go;
        }

        /// <summary>
        /// Adds a component with its serialized fields (name, value pairs) set before its Awake,
        /// as a loaded scene does.
        /// </summary>
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            bool active = go.activeSelf;
            go.SetActive(false);
            T c = go.AddComponent<T>();
            Set(c, fields);
            go.SetActive(active);
            return c;
        }

        /// <summary>A new object holding one component.</summary>
        public static T Make<T>(params object[] fields) where T : Component => Add<T>(Object(typeof(T).Name), fields);

        public static T Asset<T>(string name, params object[] fields) where T : ScriptableObject
        {
            T a = ScriptableObject.CreateInstance<T>();
            a.name = name;
            Set(a, fields);
            return a;
        }

        public static void Set(object target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                EngineHost.SetField(target, (string) fields[i], fields[i + 1]);
            }
        }

        public static T Get<T>(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f != null)
                {
                    return (T) f.GetValue(target);
                }
            }
            throw new ArgumentException(field);
        }

        /// <summary>
        /// A running MegaraLevel (needs an EventManager): its config made from the given fields,
        /// started as the start button starts it.
        /// </summary>
        public static MegaraLevel RunningLevel(params object[] configFields)
        {
            var level = Make<MegaraLevel>("_levelConfig", Asset<MegaraLevelConfig>("Config", configFields));
            EventManager.Instance.DispatchEvent(new StartGameButtonEvent(StartGameButtonEventType.ClickToStart));
            return level;
        }

        /// <summary>A path point at (x, y) joined to the given neighbours.</summary>
        public static NavGraphPoint Point(float x, float y, params NavGraphPoint[] neighbours)
        {
            var go = Object("Point");
            go.transform.position = new Vector3(x, y, 0);
            return Add<NavGraphPoint>(go, "_neighbours", new List<NavGraphPoint>(neighbours));
        }

        public static void Frames(int count, float dt = 0.02f)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Step(dt);
            }
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
            {
                dir = dir.Parent;
            }
            return dir?.FullName ?? Directory.GetCurrentDirectory();
        }
    }
}
