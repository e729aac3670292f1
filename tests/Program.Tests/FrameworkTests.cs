/*
 * Drives the game framework through scripted scenes: event dispatch order, bonus lifetime, a
 * worker carrying a clicked task to completion or cancellation, nav-graph path lengths, trigger
 * counting and profile persistence across a scene load. Each test starts with Scene.Fresh(),
 * builds components, advances time with Scene.Frames or EngineHost.Run, then asserts. The work
 * tests rely on fields set by BuildWorkScene, which must run before Click or
 * AssertWorkerFreeAtBase.
 */
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Common.Triggers;
using Belmera.Game.Bonuses;
using Belmera.Game.Level;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using Level.Bonuses;
using Profile;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using GameLevel = Belmera.Game.Level.Level;

namespace Program.Tests
{
    public class FrameworkTests
    {
        private LevelObject _house;
        private WorkComponent _work;
        private GameLevel _level;
        private WorkerComponent _worker;
        private Resource _money;
        private readonly List<TaskInQueue> _completed = new List<TaskInQueue>();

        /// <summary>
        /// Listeners run in the order they were added. On Ping(1) the first listener removes
        /// itself, yet the rest still run, and the nested LevelEvent finishes before the last Ping
        /// listener. Ping(2) then skips the removed one.
        /// </summary>
        [Fact]
        public void Dispatch_ListenerRemovingItselfOrDispatching_InOrder()
        {
            Scene.Fresh();
            var events = Scene.Make<EventManager>();
            var seen = new List<string>();
            System.Action<Ping> once = null;
            once = p => { seen.Add("once" + p.EventSubtype); events.RemoveEventListener(once); };
            events.AddEventListener(once);
            events.AddEventListener<Ping>(p => { seen.Add("nest" + p.EventSubtype); events.DispatchEvent(new LevelEvent(LevelEventType.Started, null)); });
            events.AddEventListener<LevelEvent>(e => seen.Add("level"));
            events.AddEventListener<Ping>(p => seen.Add("last" + p.EventSubtype));

            events.DispatchEvent(new Ping(1));
            events.DispatchEvent(new Ping(2));

            Assert.Equal(new[] { "once1", "nest1", "level", "last1", "nest2", "level", "last2" }, seen);
        }

        /// <summary>
        /// The bonus has a 1-second duration. It must still be listed 45 frames after activation
        /// and gone 10 frames later. Its two events must be one duration apart within a small
        /// margin.
        /// </summary>
        [Fact]
        public void Bonus_ActiveForDurationOfLevelTime_OneEventEachWay()
        {
            Scene.Fresh();
            var events = Scene.Make<EventManager>();
            var level = Scene.Make<StartedLevel>("_levelConfig", Scene.Asset<LevelConfig>("Config"));
            var bonus = Scene.Asset<Bonus>("Bonus", "_duration", 1f);
            var seen = new List<(BonusEventType Type, float Time)>();
            events.AddEventListener<BonusEvent>(e => seen.Add((e.EventSubtype, level.CurrentLevelTime)));
            // One frame lets StartedLevel run StartLevel before the activation.
            Scene.Frames(1);

            bonus.Activate();
            Scene.Frames(45);
            Assert.Equal(new[] { bonus }, level.GetBonuses<Bonus>());
            Scene.Frames(10);

            Assert.Empty(level.GetBonuses<Bonus>());
            Assert.Equal(new[] { BonusEventType.Activated, BonusEventType.Deactivated }, seen.ConvertAll(s => s.Type));
            Assert.InRange(seen[1].Time - seen[0].Time, 0.999f, 1.021f);
        }

        /// <summary>
        /// The click takes the 5 cost from 10 money at once. The route from (0,0) via (3,0) to
        /// (3,4) is 7 units at speed 3.5, so work starts near 2 s. Lasting 1 s, it ends near 3 s,
        /// between the 2.8 s and 3.2 s checks.
        /// </summary>
        [Fact]
        public void Click_TaskCarriedToCompletion()
        {
            BuildWorkScene();

            Click();
            Assert.Equal(5f, _level.GetResourceCount(_money));
            EngineHost.Run(2.8f);
            Assert.True(_work.WorkStarted);
            Assert.Empty(_completed);
            EngineHost.Run(0.4f);

            Assert.Single(_completed);
            Assert.Equal("Done", _house.CurrentStateName);
            Assert.False(_work.WorkStarted);
            AssertWorkerFreeAtBase();
        }

        /// <summary>
        /// Cancelling null changes nothing. Cancelling the task at 2.5 s, after work began, frees
        /// the worker without completing the task or changing the house state.
        /// </summary>
        [Fact]
        public void CancelTask_NullIgnored_RunningTaskDropped()
        {
            BuildWorkScene();
            Click();
            EngineHost.Run(2.5f);
            var task = _worker.CurrentTask;

            TaskManager.Instance.CancelTask(null);
            Assert.Same(task, _worker.CurrentTask);
            Assert.True(_work.WorkStarted);
            TaskManager.Instance.CancelTask(task);

            Assert.Null(_worker.CurrentTask);
            Assert.False(_work.WorkStarted);
            AssertWorkerFreeAtBase();
            Assert.Empty(_completed);
            Assert.Equal("Idle", _house.CurrentStateName);
        }

        /// <summary>
        /// From a's edge a–b to d's edge c–d, the short route runs b, (3,4), c for 4 + 4 = 8,
        /// beating b, (9,0), c at 6 + 10 = 16. The point far joins only (21,20), so no path exists
        /// and GetPath returns float.MaxValue.
        /// </summary>
        [Fact]
        public void GetPath_ShortestLength_MaxValueWhenUnjoined()
        {
            Scene.Fresh();
            var graph = Scene.Make<NavGraph>();
            var a = Scene.Point(0, 0);
            var b = Scene.Point(3, 0, a);
            var c = Scene.Point(3, 8, Scene.Point(3, 4, b), Scene.Point(9, 0, b));
            var d = Scene.Point(3, 12, c);
            var far = Scene.Point(20, 20, Scene.Point(21, 20));

            Assert.Equal(8f, graph.GetPath(a.AffectedEdges, d.AffectedEdges, null, false), 3);
            Assert.Equal(float.MaxValue, graph.GetPath(a.AffectedEdges, far.AffectedEdges, null, false));
        }

        /// <summary>
        /// With a needed count of 2, only BonusActivated events for a listed bonus count. The
        /// BonusReady send and the one for Other leave fired at 0, the second match fires once, and
        /// a third does not fire again.
        /// </summary>
        [Fact]
        public void Trigger_FiresOnceAtNeededCount()
        {
            Scene.Fresh();
            var events = Scene.Make<EventManager>();
            var bonus = Scene.Asset<Bonus>("Bonus");
            var trigger = Scene.Asset<BonusButtonTrigger>("Trigger", "_neededCount", 2,
                "_eventType", BonusButtonEventType.BonusActivated, "_possibleBonuses", new List<Bonus> { bonus });
            var handler = trigger.GetHandler();
            int fired = 0;
            events.AddEventListener<TriggerHandlerEvent>(e => fired += e.Target == handler ? 1 : 0);
            var on = BonusButtonEventType.BonusActivated;
            void Send(BonusButtonEventType type, Bonus b) => events.DispatchEvent(new BonusButtonEvent(type, b));
            handler.Start();

            Send(BonusButtonEventType.BonusReady, bonus);
            Send(on, Scene.Asset<Bonus>("Other"));
            Send(on, bonus);
            Assert.Equal(0, fired);
            Send(on, bonus);
            Assert.Equal(1, fired);
            Send(on, bonus);
            Assert.Equal(1, fired);
        }

        /// <summary>
        /// The name, volume and persistent resource count set through the first manager must be
        /// readable from the ProfileManager created by the Next scene.
        /// </summary>
        [Fact]
        public void Profile_SavedThenReadInNextScene()
        {
            Scene.Fresh();
            var profiles = Scene.Make<ProfileManager>();
            profiles.SetActiveProfile<MegaraPlayerProfile>("Ann");
            var saved = profiles.GetActiveProfile<MegaraPlayerProfile>();
            saved.SoundVolume = 0.25f;
            saved.SavePersistentResourceCount("HiddenObject3", 1);
            profiles.SetActiveProfile<MegaraPlayerProfile>("Ann");

            EngineHost.RegisterScene("Next", () => Scene.Make<ProfileManager>());
            SceneManager.LoadScene("Next");
            var read = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();

            Assert.Equal("Ann", read.PlayerName);
            Assert.Equal(0.25f, read.SoundVolume);
            Assert.Equal(1f, read.GetPersistentResourceCount("HiddenObject3"));
        }

        /// <summary>
        /// The house offers the Build task in both Idle and Done, so a click works before and after
        /// completion. The final frame lets Start methods run before any test clicks.
        /// </summary>
        private void BuildWorkScene()
        {
            Scene.Fresh();
            Scene.Make<EventManager>();
            // _money must be set before any Money() call, since Money reads it.
            _money = Scene.Asset<Resource>("Money");
            var task = Scene.Asset<Task>("Build", "_cost", Money(5), "_duration", 1f, "_resultState", "Done");
            _level = Scene.Make<StartedLevel>("_levelConfig", Scene.Asset<LevelConfig>("Config", "_initialResources", Money(10)));
            Scene.Make<TaskManager>();
            var basePoint = Scene.Point(0, 0);
            _house = Scene.Make<LevelObject>("_initialState", "Idle", "_states", new List<LevelObjectState>
            {
                new LevelObjectState { Name = "Idle", Tasks = new List<Task> { task } },
                new LevelObjectState { Name = "Done", Tasks = new List<Task> { task } }
            });
            _work = Scene.Add<WorkComponent>(_house.gameObject, "_waypoints", new List<NavGraphPoint> { Scene.Point(3, 4, Scene.Point(3, 0, basePoint)) });
            var unit = Scene.Make<NavGraphAgent>("_speed", 3.5f).gameObject;
            Scene.Add<RunnerComponent>(unit, "_basePoint", basePoint);
            _worker = Scene.Add<WorkerComponent>(unit);
            EventManager.Instance.AddEventListener<TaskInQueueEvent>(e => _completed.Add(e.Target));
            Scene.Frames(1);
        }

        /// <summary>
        /// The extra 2.2 s covers the 7-unit return at speed 3.5, about 2 s. The worker must then
        /// be at the origin and take the task from the next click.
        /// </summary>
        private void AssertWorkerFreeAtBase()
        {
            EngineHost.Run(2.2f);
            Assert.Equal(Vector3.zero, _worker.transform.position);
            Click();
            Assert.NotNull(_worker.CurrentTask);
        }

        /// <summary>
        /// Simulates a player click by sending OnMouseDown to the house's game object.
        /// </summary>
        private void Click() => _house.gameObject.SendMessage("OnMouseDown");

        private List<ResourceValue> Money(float count) =>
            new List<ResourceValue> { new ResourceValue { Resource = _money, Count = count } };

        /// <summary>
        /// Starts the level from Start, so the level begins on the first frame after it is made.
        /// </summary>
        private sealed class StartedLevel : GameLevel
        {
            private void Start() => StartLevel();
        }

        /// <summary>
        /// Minimal event whose subtype is the given number, letting listeners tag which dispatch
        /// they saw.
        /// </summary>
        private sealed class Ping : BaseEvent<int, string>
        {
            public Ping(int n) : base(n, null)
            {
            }
        }
    }
}
