/*
 * Drives level gameplay components in a simulated scene and checks what they visibly do: bonus
 * buttons and their controller, passive perks, timers, hidden objects, task markers, work and
 * state components, hazards and portals. Each test rebuilds its world through Scene (managers, a
 * profile, often a running level) and wires components by private field name/value pairs. It then
 * advances the host, with Scene.Frames for whole frames or EngineHost.Run for seconds of game
 * time, and asserts on state, recorded events and EngineHost.Logs. The private helpers at the end
 * build shared pieces: an event recorder, bonus buttons, a house offering a task, a worker, and
 * lists of private nested structs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using Level;
using Level.Bonuses;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Two distinct sprite instances used only for identity: the task-marker test uses
        /// Assert.Same to tell which one a renderer holds.
        /// </summary>
        private static readonly Sprite Yes = Sprite.Create(null, default, default);
        private static readonly Sprite No = Sprite.Create(null, default, default);

        [Fact]
        public void J24_StartButton_ShownByTrigger_ClickStartsLevel()
        {
            Scene.WithManagers();
            // CurrentWindow is static, so it is reset here to keep state from earlier tests out of
            // this one.
            Window.CurrentWindow = null;
            Scene.Make<BlackRect>();
            // With a needed count of 1, the first BonusReady event fires the trigger, and the
            // level config uses it to reveal the start window.
            var trigger = Scene.Asset<BonusButtonTrigger>("T", "_neededCount", 1, "_eventType", BonusButtonEventType.BonusReady,
                "_possibleBonuses", new List<Bonus>());
            var level = Scene.Make<MegaraLevel>("_levelConfig", Scene.Asset<MegaraLevelConfig>("C", "_showClickToStartTrigger", trigger));
            var window = Scene.Object("Window");
            window.SetActive(false);
            var button = Scene.Make<StartButton>("_window", window);
            var started = Seen<Belmera.Game.Level.LevelEvent>();
            Scene.Frames(1);
            // One frame in, no BonusReady has been sent, so the window is still hidden.
            Assert.False(window.activeSelf);

            // A single BonusReady reaches the needed count of 1 and shows the window at once,
            // before any further frame.
            EventManager.Instance.DispatchEvent(new BonusButtonEvent(BonusButtonEventType.BonusReady, null));
            Assert.True(window.activeSelf);
            button.Click();
            // Ten frames let the click start the level; exactly one LevelEvent must be recorded,
            // and the window must close again.
            Scene.Frames(10);

            Assert.True(level.Started);
            Assert.Single(started);
            Assert.False(window.activeSelf);
        }

        [Fact]
        public void J25_BonusButton_CooldownReadyActiveCooldown_AntigoneHiddenAfterTwo()
        {
            Scene.WithManagers();
            var restricted = Scene.Asset<Bonus>("Restricted");
            // The level's restricted list holds this bonus, so its button is expected to hide
            // itself as soon as it is created.
            var level = Scene.RunningLevel("_restrictedBonuses", new List<Bonus> { restricted });
            var bonus = Scene.Asset<Bonus>("Antigone", "_duration", 1f);
            var button = Button(bonus, 2f);
            var seen = Seen<BonusButtonEvent>();
            Assert.False(Button(restricted, 1f).gameObject.activeSelf);

            // Cooldown counts scaled time: at timeScale 2, 0.9 s is 1.8 game seconds, still under
            // the 2 s cooldown; 0.2 s more makes 2.2, and the button turns ready.
            Time.timeScale = 2;
            EngineHost.Run(0.9f);
            Assert.False(Ready(button));
            EngineHost.Run(0.2f);
            Assert.True(Ready(button));
            Time.timeScale = 1;
            BonusButton.Decrease(1f, bonus);
            // Activation puts the bonus into the level and makes the button unready again; the
            // missing sound is reported through the log, not by an exception.
            button.Activate();
            Assert.Equal(new[] { bonus }, level.GetBonuses<Bonus>());
            Assert.False(Ready(button));
            Assert.Contains("Error: Sound is nullAntigone", EngineHost.Logs);
            Scene.Frames(1);
            // After one frame the recorder holds BonusReady and BonusActivated.
            Assert.Equal(2, seen.Count);
            // 1.1 s outlasts the 1 s duration, so the bonus leaves the level and BonusDeactivated
            // follows.
            EngineHost.Run(1.1f);
            Assert.Empty(level.GetBonuses<Bonus>());
            // 1.1 s of running alone is under the 2 s cooldown, so readiness within six frames
            // rests on the 1.9 s taken off by Decrease.
            BonusButton.Decrease(1.9f, bonus);
            Scene.Frames(6);
            Assert.True(Ready(button));
            // The second activation hides the Antigone button; the event list ends on
            // BonusActivated, with no second deactivation.
            button.Activate();

            Assert.False(button.gameObject.activeSelf);
            Assert.Equal(new[] { BonusButtonEventType.BonusReady, BonusButtonEventType.BonusActivated, BonusButtonEventType.BonusDeactivated,
                BonusButtonEventType.BonusReady, BonusButtonEventType.BonusActivated }, seen.ConvertAll(e => e.EventSubtype));
        }

        [Fact]
        public void J26_BonusesController_SetThresholdsLuckyRotationResetCD_BonusLevelAntigoneOnly()
        {
            // Four pieces of the Speed set are in the profile; the table maps three pieces to
            // reduce, four to four and five to Five.
            Scene.WithManagers().SavePersistentResourceCount("Speed", 4);
            Scene.RunningLevel();
            var reduce = Scene.Asset<ReduceBonusCooldownBonus>("Reduce", "_duration", 1f);
            var four = Scene.Asset<Bonus>("Four");
            // All five buttons start inactive, so every visible one was shown by the controller.
            var buttons = new List<BonusButton> { Button(reduce, 0.1f, false), Button(four, 100f, false),
                Button(Scene.Asset<Bonus>("Five"), 100f, false), Button(Scene.Asset<Bonus>("Spare"), 100f, false),
                Button(Scene.Asset<Bonus>("Antigone"), 100f, false) };
            var table = Scene.Asset<EquipTable>("Table", "equipSets", new List<EquipSet>
            {
                new EquipSet { Set = Set.Speed, ThreeItems = reduce, FourItems = four, FiveItems = buttons[2].Bonus }
            });
            Scene.Make<BonusesController>("equipTable", table, "bonuses", buttons, "antigoneBonusButton", buttons[4].gameObject,
                "luckyBonuses", new List<Bonus> { four });
            // One character per button in list order (reduce, four, Five, Spare, Antigone), 1 when
            // active; "11010" therefore means reduce, four and Spare show while Five and Antigone
            // are hidden.
            string Shown() => string.Concat(buttons.ConvertAll(b => b.gameObject.activeSelf ? "1" : "0"));
            Assert.Equal("11010", Shown());

            // After 0.15 s the 0.1 s reduce cooldown is over, but four's 100 s one is not.
            EngineHost.Run(0.15f);
            Assert.False(Ready(buttons[1]));
            // Activating the reduce bonus makes four ready within one frame despite its 100 s
            // cooldown.
            buttons[0].Activate();
            Scene.Frames(1);
            Assert.True(Ready(buttons[1]));
            // A further second, past the 1 s reduce duration, changes the row to "01110": reduce
            // hidden, four, Five and Spare shown.
            EngineHost.Run(1f);
            Assert.Equal("01110", Shown());

            // A fresh world marked as a bonus level: the Antigone button is expected to show and
            // the four button to stay hidden.
            Scene.WithManagers();
            Scene.RunningLevel("_isBonus", true);
            var antigone = Button(Scene.Asset<Bonus>("Antigone"), 1f, false);
            var other = Button(four, 1f, false);
            Scene.Make<BonusesController>("equipTable", table, "bonuses", new List<BonusButton> { antigone, other },
                "antigoneBonusButton", antigone.gameObject, "luckyBonuses", new List<Bonus>());
            Assert.True(antigone.gameObject.activeSelf);
            Assert.False(other.gameObject.activeSelf);

            // Three Speed pieces, reduce as both the three-piece and the lucky bonus, and an
            // Antigone object with no button: setup must not log an exception.
            Scene.WithManagers().SavePersistentResourceCount("Speed", 3);
            Scene.RunningLevel();
            Scene.Make<BonusesController>("equipTable", table, "bonuses", new List<BonusButton> { Button(reduce, 1f, false) },
                "antigoneBonusButton", Scene.Object("None"), "luckyBonuses", new List<Bonus> { reduce });
            Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void J27_Passives_AppliedAtStart_FreeResourcesEachInterval()
        {
            var profile = Scene.WithManagers();
            // Each perk is switched on by a persistent count of 1 before the level is created.
            foreach (string perk in new[] { "MagicPowerPassive", "RunSpeed_150", "FreeResources", "CD_Bonus" })
            {
                profile.SavePersistentResourceCount(perk, 1);
            }
            var level = Scene.RunningLevel();
            var magic = Scene.Asset<Resource>("Magic");
            var wood = Scene.Asset<Resource>("Wood");
            var run = Scene.Asset<Bonus>("Run", "_duration", 100f);
            var button = Button(Scene.Asset<Bonus>("B"), 10f);
            var go = Scene.Object("Passives");
            // Both components sit on one object: FreeResources grants wood every 2 s, and the
            // passive controller applies magic power and the run bonus.
            Scene.Add<FreeResources>(go, "interval", 2f, "resources", new List<Resource> { wood });
            Scene.Add<PassiveBonusController>(go, "magicPowerResource", magic, "runSpeed150", run);

            // Passives apply on creation: one magic and the run bonus are present before any time
            // passes.
            Assert.Equal(1f, level.GetResourceCount(magic));
            Assert.Equal(new[] { run }, level.GetBonuses<Bonus>());
            // 2.1 s passes the first 2 s interval, which grants one wood and logs the message.
            EngineHost.Run(2.1f);
            Assert.Equal(1f, level.GetResourceCount(wood));
            Assert.Contains("Error: Free resources!", EngineHost.Logs);
            // 7.1 s in total is not enough and 7.3 s is, so with CD_Bonus the configured 10 s
            // cooldown ends between those two times.
            EngineHost.Run(5f);
            Assert.False(Ready(button));
            EngineHost.Run(0.2f);
            Assert.True(Ready(button));
        }

        [Fact]
        public void J28_TimeViews_MinutesSeconds_RecordBrokenBeforeDeveloperTime()
        {
            Scene.WithManagers();
            // 125 s formats as 02:05, two minutes and five seconds; the developer time of 3 s is
            // the record to beat.
            Scene.RunningLevel("_oneStarTime", 125f, "_developerTime", 3f);
            var now = Scene.Add<LevelTimeView>(Scene.Make<TextMeshProUGUI>().gameObject, "timeType", LevelTimeView.TimeType.Current);
            var star = Scene.Add<LevelTimeView>(Scene.Make<TextMeshProUGUI>().gameObject, "timeType", LevelTimeView.TimeType.OneStar);
            var record = Scene.Make<DeveloperRecordObserver>();
            Assert.Equal("02:05", star.GetComponent<TextMeshProUGUI>().text);

            // At 2.5 s the run is still under the 3 s developer time, so the record counts as
            // broken; the current view shows whole seconds, 00:02.
            EngineHost.Run(2.5f);
            Assert.True(record.BrokeRecord());
            now.WriteTime();
            Assert.Equal("00:02", now.GetComponent<TextMeshProUGUI>().text);
            // At 3.5 s the developer time has passed, and the record is no longer broken.
            EngineHost.Run(1f);
            Assert.False(record.BrokeRecord());
        }

        [Fact]
        public void J28_TimeViewWithoutLabel_LogsAndGoesOn()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            // Created without its text component, the view must only log its error; the test
            // passes as long as nothing throws.
            Scene.Make<LevelTimeView>();
            Assert.Contains("Error: Smth is null in LevelTimeView", EngineHost.Logs);
        }

        [Fact]
        public void J29_HiddenObjectClick_FoundMoneyWindow_RemovedNextTime_Label()
        {
            var profile = Scene.WithManagers();
            // The number in the resource name matches level number 3, and that resource is the one
            // the level is expected to award.
            var found = Scene.Asset<Resource>("HiddenObject3", "_persistent", true);
            var level = Scene.RunningLevel("_levelNum", "3");
            var window = Scene.Object("Window");
            var rect = window.AddComponent<RectTransform>();
            // The window rests at x = -260; finding the object slides it to 0, and it returns
            // after the delay.
            rect.anchoredPosition = new Vector2(-260, 0);
            Scene.Add<HiddenObjectWindow>(window, "speed", 10f, "delay", 0.5f);
            var metas = new List<Resource> { Scene.Asset<Resource>("HiddenObject2", "_persistent", true), found };
            // Each call makes a new meta object with the same resource name and list.
            MetaObject Meta() => Scene.Make<MetaObject>("resourceName", "HiddenObject", "metaResources", metas);
            var meta = Meta();
            Scene.Frames(1);

            // One click; 30 frames let the object be destroyed, the level count rise to 1 and 10
            // money reach the profile.
            meta.gameObject.SendMessage("OnMouseDown");
            Scene.Frames(30);
            // Unity's overloaded == reports a destroyed object as null.
            Assert.True(meta == null);
            Assert.Equal(1f, level.GetResourceCount(found));
            Assert.Equal(10f, profile.GetPersistentResourceCount("Money"));
            Assert.Equal(0f, rect.anchoredPosition.x);
            // 1.5 s later the window is back at x = -260.
            EngineHost.Run(1.5f);
            Assert.Equal(-260f, rect.anchoredPosition.x);

            // With the object already found, a second meta object is gone after its first frame,
            // and the label shows the text for the found key.
            var again = Meta();
            var label = Scene.Make<TextMeshProUGUI>();
            Scene.Make<HiddenObjectLabel>("label", label, "resourceName", "HiddenObject", "foundKey", "hidden_object_found");
            Scene.Frames(1);
            Assert.True(again == null);
            Assert.Equal("You found the hidden object!", label.text);
        }

        [Fact]
        public void J30_TaskMarkers_LitByTorch_ShowAffordability()
        {
            Scene.WithManagers();
            var money = Scene.Asset<Resource>("Money");
            // The upgrade costs 5 money.
            var task = Scene.Asset<Task>("Up", "_cost", new List<ResourceValue> { new ResourceValue { Resource = money, Count = 5 } });
            var level = Scene.RunningLevel();
            var basePoint = Scene.Point(0, 0);
            basePoint.gameObject.tag = "Main Base";
            var house = House(task, Scene.Point(0, 2, basePoint)).gameObject;
            var marker = Scene.Make<SpriteRenderer>();
            var circle = Scene.Make<SpriteRenderer>();
            var arrow = Scene.Make<SpriteRenderer>();
            // The marker follows torch 1 and starts unlit; it is expected to show only while that
            // torch is lit, with Yes when the task is affordable and No otherwise.
            Scene.Add<CheckTaskAvailable>(house, "spriteRenderer", marker, "spriteAvailable", Yes, "spriteNoResources", No,
                "isLighted", false, "torchID", 1);
            Scene.Add<UpgradeAvailableComponent>(house, "circleSpriteRenderer", circle, "arrowSpriteRenderer", arrow,
                "grayIcon", No, "yellowIcon", Yes, "upgradeTask", task);
            var torch = Scene.Make<LevelObject>("_initialState", "Out");
            // The torch with ID 1 counts as lit in its Lit state; its level object starts in Out.
            Scene.Add<Torch>(torch.gameObject, "enabledStates", new List<string> { "Lit" }, "ID", 1);
            Scene.Frames(1);

            // 1 money is below the cost of 5: marker hidden because the torch is out, upgrade
            // circle hidden, arrow on the gray icon.
            level.AddResources(money, 1);
            Assert.False(marker.enabled);
            Assert.False(circle.enabled);
            Assert.Same(No, arrow.sprite);
            // Lighting the torch shows the marker at once, still with No since 1 < 5.
            torch.CurrentStateName = "Lit";
            Assert.True(marker.enabled);
            Assert.Same(No, marker.sprite);
            // Four more makes 5, exactly the cost: marker and arrow switch to Yes, and the circle
            // appears.
            level.AddResources(money, 4);

            Assert.Same(Yes, marker.sprite);
            Assert.True(circle.enabled);
            Assert.Same(Yes, arrow.sprite);
        }

        [Fact]
        public void J31_TaskByClick_WorkTriggerLuckyWorkSwitcherReact()
        {
            // LuckyWork perk on; the level is created but not started, unlike with RunningLevel.
            Scene.WithManagers().SavePersistentResourceCount("LuckyWork", 1);
            var level = Scene.Make<MegaraLevel>("_levelConfig", Scene.Asset<MegaraLevelConfig>("C"));
            var task = Scene.Asset<Task>("Fix", "_duration", 10f, "_resultState", "Done");
            var basePoint = Scene.Point(0, 0);
            // The task takes 10 s and leaves the house in Done; the switcher turns the lamp Off on
            // that task, WorkTrigger adds Begun, and LuckyWork has chance 100.
            var house = House(task, Scene.Point(3, 4, basePoint));
            var lamp = Scene.Make<LevelObject>("_initialState", "On");
            var begun = Scene.Asset<Resource>("Begun");
            Scene.Add<SwitcherComponent>(house.gameObject, "turnOff", task, "state", "Off", "targetObject", lamp);
            Scene.Add<WorkTrigger>(house.gameObject, "resource", begun);
            Scene.Add<LuckyWork>(house.gameObject, "chance", 100);
            // A worker without a level object of its own, so it has no state of its own to check.
            Worker(basePoint, null);
            Scene.Frames(1);
            // Before the level starts, a click is ignored and the house stays Idle.
            house.gameObject.SendMessage("OnMouseDown");
            EngineHost.Run(1.1f);
            Assert.Equal("Idle", house.CurrentStateName);

            // After the start event, the same click assigns the task; 1.1 s is far short of 10 s,
            // so Done comes from the lucky early finish, confirmed by the LUCKY_WORK log.
            EventManager.Instance.DispatchEvent(new StartGameButtonEvent(StartGameButtonEventType.ClickToStart));
            house.gameObject.SendMessage("OnMouseDown");
            EngineHost.Run(1.1f);

            Assert.Equal("Done", house.CurrentStateName);
            Assert.Equal("Off", lamp.CurrentStateName);
            Assert.Equal(1f, level.GetResourceCount(begun));
            Assert.Contains("Error: LUCKY_WORK", EngineHost.Logs);
        }

        [Fact]
        public void J32_ClickableObject_SwitchesOnlyInRunningLevel()
        {
            Scene.WithManagers();
            Scene.Make<MegaraLevel>("_levelConfig", Scene.Asset<MegaraLevelConfig>("C"));
            var chest = Scene.Make<LevelObject>("_initialState", "Closed");
            Scene.Add<ClickableObject>(chest.gameObject, "clickableState", "Closed", "targetState", "Open");
            Scene.Frames(1);

            // Before ClickToStart the click leaves the chest Closed; afterwards it moves the chest
            // from the clickable state to the target state.
            chest.gameObject.SendMessage("OnMouseDown");
            Assert.Equal("Closed", chest.CurrentStateName);
            EventManager.Instance.DispatchEvent(new StartGameButtonEvent(StartGameButtonEventType.ClickToStart));
            chest.gameObject.SendMessage("OnMouseDown");
            Assert.Equal("Open", chest.CurrentStateName);
        }

        [Fact]
        public void J33_DelayComponents_StateChainAndDestroy()
        {
            // Only an event manager is needed here, without a profile or level.
            Scene.Fresh();
            Scene.Make<EventManager>();
            var chain = Scene.Make<LevelObject>("_initialState", "A");
            // Each item is field name/value pairs: A waits 1 s, B waits 0.5 s and C has no delay
            // set; the chain runs A to B to C.
            var delay = Scene.Add<DelayComponent>(chain.gameObject, "stateDelays", Structs<DelayComponent>("StateDelay",
                new object[] { "State", "A", "Delay", 1f }, new object[] { "State", "B", "Delay", 0.5f }, new object[] { "State", "C" }));
            var doomed = Scene.Make<LevelObject>("_initialState", "W");
            // X waits 0.5 s and then goes to Destroy, which removes the object.
            var pro = Scene.Add<DelayComponentPro>(doomed.gameObject, "stateDelays", Structs<DelayComponentPro>("StateDelay",
                new object[] { "State1", "X", "Delay", 0.5f, "State2", "Destroy" }));

            // 0.9 s < 1 s keeps A; at 1.1 s the chain is in B; 0.5 s later, at 1.6 s, it has
            // reached C.
            EngineHost.Run(0.9f);
            Assert.Equal("A", chain.CurrentStateName);
            EngineHost.Run(0.2f);
            Assert.Equal("B", chain.CurrentStateName);
            EngineHost.Run(0.5f);
            Assert.Equal("C", chain.CurrentStateName);
            // The later checks show both components still react to state changes after being
            // disabled and re-enabled.
            delay.enabled = pro.enabled = false;
            delay.enabled = pro.enabled = true;
            chain.CurrentStateName = "A";
            doomed.CurrentStateName = "X";
            EngineHost.Run(0.3f);
            // Leaving X after 0.3 s of its 0.5 s wait cancels the destroy, so the object survives.
            doomed.CurrentStateName = "W";
            // 0.3 + 0.8 = 1.1 s since A was set, past A's 1 s, so the chain is in B.
            EngineHost.Run(0.8f);
            Assert.Equal("B", chain.CurrentStateName);
            Assert.False(doomed == null);
            // Z has no entry and stays put; X is entered again, and 0.6 s > 0.5 s destroys the
            // object.
            chain.CurrentStateName = "Z";
            doomed.CurrentStateName = "X";
            EngineHost.Run(0.6f);
            Assert.Equal("Z", chain.CurrentStateName);
            Assert.True(doomed == null);
        }

        [Fact]
        public void J34_StateSwitcher_MirrorsState_ViewShowsIt()
        {
            Scene.Fresh();
            Scene.Make<EventManager>();
            var door = Scene.Make<LevelObject>("_initialState", "Shut");
            var lever = Scene.Make<LevelObject>("_initialState", "Off");
            // Each pair maps a lever state to a door state: Off to Ajar, On to Open.
            Scene.Add<StateSwitcher>(lever.gameObject, "targetObject", door, "pairsStates", Structs<StateSwitcher>("StatePair",
                new object[] { "State1", "Off", "State2", "Ajar" }, new object[] { "State1", "On", "State2", "Open" }));
            var text = Scene.Make<Text>();
            Scene.Add<LevelObjectView>(text.gameObject, "levelObject", door);
            // After one frame the door already mirrors the lever's Off as Ajar, and the view shows
            // the door's state name.
            Scene.Frames(1);
            Assert.Equal(("Ajar", "Ajar"), (door.CurrentStateName, text.text));

            // The change spreads synchronously: door and text both read Open with no frame in
            // between.
            lever.CurrentStateName = "On";

            Assert.Equal("Open", door.CurrentStateName);
            Assert.Equal("Open", text.text);
        }

        [Fact]
        public void J35_Beholder_CatchesInFire_ShieldsStopIt_TasksCancelled_Stone()
        {
            Scene.WithManagers().SavePersistentResourceCount("LuckyShield", 1);
            Scene.RunningLevel();
            var basePoint = Scene.Point(0, 0);
            var house = House(Scene.Asset<Task>("Fix", "_duration", 10f), Scene.Point(3, 4, basePoint));
            var shield = Scene.Asset<Bonus>("Shield", "_duration", 100f);
            var stone = Scene.Make<StonedUnit>().gameObject;
            var collider = Scene.Make<CircleCollider2D>();
            // All targets share one collider and one stone prefab and react only in Run; luck is
            // the escape chance, and shieldBonus is the bonus that protects them.
            BeholderTarget Target(GameObject unit, int luck, Bonus shieldBonus) => Scene.Add<BeholderTarget>(unit, "LUCKY_CHANCE", luck,
                "states", new List<string> { "Run" }, "shieldBonus", shieldBonus, "circleCollider", collider, "stonePrefab", stone);
            var worker = Worker(basePoint, "Run");
            // The worker has neither luck nor a shield, so it is the one expected to be caught.
            var caught = Target(worker, 0, null);
            var lucky = Target(Scene.Make<LevelObject>("_initialState", "Run").gameObject, 90, null);
            var shielded = Target(Scene.Make<LevelObject>("_initialState", "Run").gameObject, 0, shield);
            var beholder = Scene.Make<LevelObject>("_initialState", "Idle");
            Scene.Add<Beholder>(beholder.gameObject, "radius", 10f);
            Scene.Frames(1);
            // The shield is active and the worker is sent to the house before the beholder fires.
            shield.Activate();
            house.gameObject.SendMessage("OnMouseDown");
            Scene.Frames(5);

            // After fifty frames in Fire, the worker is Caught, its task cleared, the work not
            // started and its speed cut to 0.009; the lucky (90) and shielded targets stay in Run,
            // the latter logging SHIELD.
            beholder.CurrentStateName = "Fire";
            Scene.Frames(50);
            Assert.Equal("Caught", worker.GetComponent<LevelObject>().CurrentStateName);
            Assert.Null(worker.GetComponent<WorkerComponent>().CurrentTask);
            Assert.False(house.GetComponent<WorkComponent>().WorkStarted);
            Assert.Equal(0.009f, worker.GetComponent<NavGraphAgent>().Speed);
            Assert.Equal("Run", lucky.GetComponent<LevelObject>().CurrentStateName);
            Assert.Equal("Run", shielded.GetComponent<LevelObject>().CurrentStateName);
            Assert.Contains("Error: SHIELD!", EngineHost.Logs);

            int unstoned = 0;
            // UnstonedHandler is static, so the counter is detached before the asserts to keep it
            // out of other tests.
            Action count = () => unstoned++;
            StonedUnit.UnstonedHandler += count;
            // Stoning destroys the caught target and disables the shared collider, leaving two
            // StonedUnit objects; destroying one of them raises UnstonedHandler exactly once.
            caught.DoStone();
            Scene.Frames(1);
            var stones = Object.FindObjectsOfType<StonedUnit>();
            Object.Destroy(stones[1].gameObject);
            Scene.Frames(1);
            StonedUnit.UnstonedHandler -= count;
            Assert.True(caught == null);
            Assert.False(collider.enabled);
            Assert.Equal(2, stones.Length);
            Assert.Equal(1, unstoned);
        }

        [Fact]
        public void J36_Portals_SpeedInsideRestoredOutside()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            // Base speed 3.
            var unit = Scene.Make<NavGraphAgent>("_speed", 3f);
            var animator = Scene.Add<Animator>(unit.gameObject);
            var collider = Scene.Add<CircleCollider2D>(unit.gameObject);
            Scene.Add<PortalableUnit>(unit.gameObject);
            var a = Scene.Make<Portal>().gameObject;
            var b = Scene.Make<Portal>().gameObject;
            var area = Scene.Make<PortalFilled>().gameObject;
            Scene.Frames(1);

            // Entering portal a sets the speed to 8; entering b restores the base 3.
            a.SendMessage("OnTriggerEnter2D", collider);
            Assert.Equal(8f, unit.Speed);
            b.SendMessage("OnTriggerEnter2D", collider);
            Assert.Equal(3f, unit.Speed);
            a.SendMessage("OnTriggerEnter2D", collider);
            // Started while the unit is between portals: exiting through b now gives 6, the base 3
            // doubled; the filled area raises it to 8 on entry and returns 6 on exit.
            Scene.Asset<RunnerSpeedBonus>("Run", "_duration", 1f).Activate();
            b.SendMessage("OnTriggerEnter2D", collider);
            Assert.Equal(6f, unit.Speed);
            area.SendMessage("OnTriggerEnter2D", collider);
            Assert.Equal(8f, unit.Speed);
            area.SendMessage("OnTriggerExit2D", collider);
            Assert.Equal(6f, unit.Speed);
            // Once the 1 s bonus ends, the speed is back to 3.
            EngineHost.Run(1.1f);
            Assert.Equal(3f, unit.Speed);
            // Entering a or the area plays Invisible; entering b or leaving the area plays Run.
            Assert.Equal(new[] { "Invisible", "Run", "Invisible", "Run", "Invisible", "Run" }, animator.PlayedStates);
            Object.Destroy(unit.gameObject);
            Scene.Frames(1);
            // Reads the event manager's private listener map; the BonusEvent entry must exist, but
            // its delegate may be null once all listeners are gone, which counts as none.
            var listeners = Scene.Get<Dictionary<Type, Delegate>>(EventManager.Instance, "_listeners")[typeof(BonusEvent)];
            Assert.DoesNotContain(listeners?.GetInvocationList() ?? Array.Empty<Delegate>(), d => d.Target is PortalableUnit);
        }

        [Fact]
        public void J37_BubbleGum_Slows_NotWithShieldLuckOrPerk()
        {
            var profile = Scene.WithManagers();
            Scene.RunningLevel();
            var shield = Scene.Asset<Bonus>("Shield", "_duration", 1f);
            var gum = Scene.Make<BubbleGum>().gameObject;
            var druid = Seen<DruidEvent>();
            // Builds a speed-4 unit whose slowable component uses the given luck chance and the
            // shared shield bonus.
            NavGraphAgent Unit(int luck)
            {
                var agent = Scene.Make<NavGraphAgent>("_speed", 4f);
                Scene.Add<Animator>(agent.gameObject);
                Scene.Add<SlowableUnit>(agent.gameObject, "luckyChance", luck, "shieldBonus", shield);
                Scene.Frames(1);
                return agent;
            }
            // Adds a fresh collider, enters the gum, records the speed while inside and leaves
            // again, so the result is the in-gum speed.
            float Enter(NavGraphAgent unit)
            {
                gum.SendMessage("OnTriggerEnter2D", Scene.Add<CircleCollider2D>(unit.gameObject));
                float speed = unit.Speed;
                gum.SendMessage("OnTriggerExit2D", unit.GetComponent<CircleCollider2D>());
                return speed;
            }
            var plain = Unit(0);

            // Inside the gum 4 drops to 1; leaving restores 4.
            Assert.Equal(1f, Enter(plain));
            Assert.Equal(4f, plain.Speed);
            gum.SendMessage("OnTriggerEnter2D", plain.GetComponent<CircleCollider2D>());
            // A run bonus started while slowed takes effect on exit, 4 doubled to 8, and speed
            // falls back to 4 once its 1 s ends.
            Scene.Asset<RunnerSpeedBonus>("Run", "_duration", 1f).Activate();
            gum.SendMessage("OnTriggerExit2D", plain.GetComponent<CircleCollider2D>());
            Assert.Equal(8f, plain.Speed);
            EngineHost.Run(1.1f);
            Assert.Equal(4f, plain.Speed);
            // An active shield, a chance-100 unit under the LuckyGum perk, and the BubbleGum perk
            // each keep the speed at 4.
            shield.Activate();
            Assert.Equal(4f, Enter(plain));
            profile.SavePersistentResourceCount("LuckyGum", 1);
            Assert.Equal(4f, Enter(Unit(100)));
            Assert.Contains("Error: LuckyGum", EngineHost.Logs);
            profile.SavePersistentResourceCount("BubbleGum", 1);
            Assert.Equal(4f, Enter(Unit(0)));
            // Five DruidEvents are expected over the whole sequence.
            Assert.Equal(5, druid.Count);
        }

        [Fact]
        public void J38_CancelArea_CancelsWorkerTask_NotWhenDisabled()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            var basePoint = Scene.Point(0, 0);
            var house = House(Scene.Asset<Task>("Fix", "_duration", 10f), Scene.Point(3, 4, basePoint));
            var unit = Worker(basePoint, "Run");
            var collider = Scene.Add<CircleCollider2D>(unit);
            var area = Scene.Make<LevelObject>("_initialState", "Disabled");
            Scene.Add<CancelTask>(area.gameObject);
            Scene.Frames(1);
            house.gameObject.SendMessage("OnMouseDown");
            var worker = unit.GetComponent<WorkerComponent>();

            // While the area is Disabled the trigger leaves the task alone; in On it clears the
            // task and puts the worker into Canceled.
            area.gameObject.SendMessage("OnTriggerEnter2D", collider);
            Assert.NotNull(worker.CurrentTask);
            area.CurrentStateName = "On";
            area.gameObject.SendMessage("OnTriggerEnter2D", collider);

            Assert.Null(worker.CurrentTask);
            Assert.Equal("Canceled", unit.GetComponent<LevelObject>().CurrentStateName);
        }

        /// <summary>
        /// Records every event of type T in arrival order; the listener is never removed here.
        /// </summary>
        private static List<T> Seen<T>()
        {
            var seen = new List<T>();
            EventManager.Instance.AddEventListener<T>(seen.Add);
            return seen;
        }

        /// <summary>
        /// Creates a main camera first when none is tagged, then puts the button on an object named
        /// after the bonus; active false builds it on an inactive object.
        /// </summary>
        private static BonusButton Button(Bonus bonus, float cooldown, bool active = true)
        {
            if (Camera.main == null)
            {
                Scene.Make<Camera>().gameObject.tag = "MainCamera";
            }
            var go = Scene.Object(bonus.name);
            go.SetActive(active);
            return Scene.Add<BonusButton>(go, "_bonus", bonus, "_cooldown", cooldown, "_backgroundImage", Scene.Make<Image>(),
                "_image", Scene.Make<Image>(), "_button", Scene.Make<Button>(), "_particles", Scene.Object("Burst"),
                "_loopParticlesPrefab", Scene.Object("Loop"));
        }

        /// <summary>
        /// A button counts as ready when its private UI Button is interactable.
        /// </summary>
        private static bool Ready(BonusButton button) => Scene.Get<Button>(button, "_button").interactable;

        /// <summary>A level object offering the task in "Idle", with a work place at the waypoint; and a TaskManager.</summary>
        private static LevelObject House(Task task, NavGraphPoint waypoint)
        {
            Scene.Make<TaskManager>();
            var house = Scene.Make<LevelObject>("_initialState", "Idle", "_states", new List<LevelObjectState>
            {
                new LevelObjectState { Name = "Idle", Tasks = new List<Task> { task } }
            });
            Scene.Add<WorkComponent>(house.gameObject, "_waypoints", new List<NavGraphPoint> { waypoint });
            return house;
        }

        /// <summary>A worker of speed 5 at the base point; with a level object of its own when a state is given.</summary>
        private static GameObject Worker(NavGraphPoint basePoint, string state)
        {
            var unit = Scene.Make<NavGraphAgent>("_speed", 5f).gameObject;
            // Without a state the worker gets no level object.
            if (state != null)
            {
                Scene.Add<LevelObject>(unit, "_initialState", state);
            }
            Scene.Add<RunnerComponent>(unit, "_basePoint", basePoint);
            Scene.Add<WorkerComponent>(unit);
            return unit;
        }

        /// <summary>A serialized list of the owner's private nested struct, each item's fields set by name.</summary>
        private static object Structs<TOwner>(string type, params object[][] items)
        {
            // NonPublic is what finds a private nested type by its simple name.
            Type t = typeof(TOwner).GetNestedType(type, BindingFlags.NonPublic);
            // A List of the exact nested type, so it can be assigned to the component's serialized
            // list field.
            var list = (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
            foreach (object[] fields in items)
            {
                // The struct stays boxed as object, so the field values written by Scene.Set are
                // in the same box that goes into the list.
                object item = Activator.CreateInstance(t);
                Scene.Set(item, fields);
                list.Add(item);
            }
            return list;
        }
    }
}
