/*
 * Drives level-object components end to end. Each test starts a scene with Scene.WithManagers or
 * Scene.Fresh, builds game objects and components from name and value pairs, and moves the scene
 * forward with Scene.Frames or Run. It then checks level states, level resource counts, animator
 * parameters and played states, and the shared Logs list. The private helpers at the bottom build
 * the recurring pieces: Lo makes a level object with one initial state, and Producer, Collider and
 * Worker add producers, tagged trigger colliders and a task-driven worker on top of it. Static
 * hooks and counters such as PalletController.ResourceProducedHandler and
 * AdvancedHighlight.ConcurrentGlows outlive a single test, so the tests that touch them reset or
 * re-check them before finishing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Game.Sorting;
using Belmera.Game.TaskManagement;
using EasyButtons;
using UnityEngine;
using static UnityEngine.EngineHost;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    public class LevelObjectTests
    {
        [Fact]
        public void J39_WheelsTurnedToCombination_RewardGiven()
        {
            Scene.WithManagers();
            var level = Scene.RunningLevel();
            var key = Scene.Asset<Resource>("Key");
            // The list goes to the lock before any wheel exists and is filled afterwards by Wheel.
            var wheels = new List<NumberSwitcher>();
            var animator = Scene.Make<Animator>();
            // Every wheel starts at 9 with a maximum of 9, and the combination is 0, 9, 9. Only
            // the first wheel has to move, and one turn from 9 wraps it to 0.
            var combination = Scene.Make<CombinationLock>("combination", new[] { 0, 9, 9 }, "resource", key,
                "switchers", wheels, "animator", animator);
            LevelObject Wheel()
            {
                var go = Scene.Object("Wheel");
                // The wheel stays inactive until both LevelObject and NumberSwitcher are in place,
                // so activation finds a complete wheel.
                go.SetActive(false);
                var wheel = Lo(go, "Idle");
                wheels.Add(Scene.Add<NumberSwitcher>(go, "incState", "Turn", "startNum", 9, "maxNum", 9, "combinationLock", combination));
                go.SetActive(true);
                return wheel;
            }
            var first = Wheel();
            Wheel();
            Wheel();
            // One frame lets the components start. The wheels read 9, 9, 9, which is not the
            // combination, so no key is expected yet.
            Scene.Frames(1);
            Assert.Equal(0f, level.GetResourceCount(key));

            // Entering "Turn", the switcher's incState, moves the first wheel from 9 to 0. That
            // gives 0, 9, 9, and the key is expected at once, with no frame in between.
            first.CurrentStateName = "Turn";

            Assert.Equal(1f, level.GetResourceCount(key));
            Assert.Equal(new[] { "wheel 1 rotate 0", "riddle done" }, animator.PlayedStates.GetRange(animator.PlayedStates.Count - 2, 2));
            Assert.Contains("Error: SOLVED", Logs);
            // Ten more Idle-to-Turn cycles step the first wheel through 1 to 9 and back to 0, so
            // the tenth turn meets the combination again. The count must still be 1, so the reward
            // is given only once.
            for (int i = 0; i < 10; i++)
            {
                first.CurrentStateName = "Idle";
                first.CurrentStateName = "Turn";
            }
            Assert.Equal(1f, level.GetResourceCount(key));
        }

        [Fact]
        public void J40_LeverPulled_ListedColumnsUp_BridgeGiven()
        {
            Scene.WithManagers();
            var level = Scene.RunningLevel();
            var bridge = Scene.Asset<Resource>("Bridge");
            var pull = Scene.Asset<Task>("Pull");
            var lever = Lo("Lever", "Idle", pull);
            // The lever pulls with the same task it offers, and it lists column ids 1 and 2, which
            // are the ids the loop below assigns.
            Scene.Add<CycleResourceModifier>(lever.gameObject, "columnsIDList", new List<int> { 1, 2 }, "cycleLeverTask", pull, "winResource", bridge);
            var columns = new List<LevelObject>();
            for (int id = 1; id <= 2; id++)
            {
                columns.Add(Lo("Column", "Down"));
                // Ids start at 1, so each column is found at index id - 1.
                Scene.Add<EpicColumn>(columns[id - 1].gameObject, "_id", id, "state1", "Down", "state2", "Up");
            }
            // Worker gives the unit a base and a work place at the lever, so the pull task can be
            // carried out.
            Worker(Scene.Object("Unit"), lever);

            // The mouse-down message stands in for a click on the lever. Half a second is given
            // for the worker to reach it and pull.
            lever.gameObject.SendMessage("OnMouseDown");
            Run(0.5f);

            Assert.Equal(new[] { "Up", "Up" }, columns.ConvertAll(c => c.CurrentStateName));
            Assert.Equal(1f, level.GetResourceCount(bridge));
        }

        [Fact]
        public void J41_TargetsInState_LiftRaisedOnce()
        {
            Scene.WithManagers();
            var level = Scene.RunningLevel();
            var gear = Scene.Asset<Resource>("Gear");
            LevelObject a = Lo("A", "Down"), b = Lo("B", "Down"), lift = Lo("Lift", "Idle");
            // The lift needs both a and b in "Up" (targetCount 2) before it enters "Lifted" and
            // pays the gear.
            Scene.Make<EpicLift>("targets", new List<EpicLift.ObjectState>
            {
                new EpicLift.ObjectState { TargetObject = a, TargetState = "Up" },
                new EpicLift.ObjectState { TargetObject = b, TargetState = "Up" }
            }, "targetCount", 2, "resourceForTrigger", gear, "epicLevelObject", new EpicLift.ObjectState { TargetObject = lift, TargetState = "Lifted" });
            Scene.Frames(1);

            // One target out of two is not enough, so the lift must stay Idle.
            a.CurrentStateName = "Up";
            Assert.Equal("Idle", lift.CurrentStateName);
            b.CurrentStateName = "Up";
            Assert.Equal("Lifted", lift.CurrentStateName);
            // Resetting the lift and toggling a back to "Up" meets the condition a second time.
            // The lift must stay Idle and the gear count stay at 1.
            lift.CurrentStateName = "Idle";
            a.CurrentStateName = "Down";
            a.CurrentStateName = "Up";

            Assert.Equal("Idle", lift.CurrentStateName);
            Assert.Equal(1f, level.GetResourceCount(gear));
        }

        [Fact]
        public void J42_GemsSwitched_RaysFollowAfterHalfSecond()
        {
            Scene.WithManagers();
            // There are seven rays, and the order of this array is the order of every Active()
            // snapshot.
            var rays = Array.ConvertAll("ray1 ray2 ray3 ray4 ray5 ray6 ray3b".Split(' '), n => Scene.Object(n));
            // Each ray's name goes in with the ray itself, in the same name and value pairs that
            // the other Scene calls use.
            var controller = Scene.Make<LaserController>(rays.SelectMany(r => new object[] { r.name, r }).ToArray());
            LevelObject Gem(LaserGem gem)
            {
                var lo = Lo("Gem", "Off");
                Scene.Add<LaserSwitcher>(lo.gameObject, "gem", gem, "state1", "Off", "state2", "On", "controller", controller);
                return lo;
            }
            var first = Gem(LaserGem.First);
            var central = Gem(LaserGem.Central);
            Scene.Frames(1);
            bool[] Active() => Array.ConvertAll(rays, r => r.activeSelf);

            // After the first gem is switched on, all rays are still active at 0.4 s and show the
            // new pattern by 0.6 s, so the rays follow after a delay of 0.4 to 0.6 s.
            first.CurrentStateName = "On";
            Run(0.4f);
            Assert.All(Active(), Assert.True);
            Run(0.2f);
            Assert.Equal(new[] { true, true, false, false, false, false, true }, Active());
            // Turning the central gem on as well leaves only ray1, ray3 and ray3b lit after a
            // further 0.6 s.
            central.CurrentStateName = "On";
            Run(0.6f);

            Assert.Equal(new[] { true, false, true, false, false, false, true }, Active());
        }

        [Fact]
        public void J43_GoatJumps_ToFreePoint_ThenFinalWhenNoneFree()
        {
            Scene.WithManagers();
            var spots = new List<Transform>();
            // The spot at x = 0 is already "Goated", so the spot at x = 3 is the only free jump
            // target.
            foreach (var (x, state) in new[] { (0, "Goated"), (3, "Free") })
            {
                var spot = Lo("Spot", state);
                spot.transform.position = new Vector3(x, 0, 0);
                Scene.Add<GoatPoint>(spot.gameObject);
                spots.Add(spot.transform);
            }
            var goat = Lo("Goat", "Idle");
            var animator = Scene.Add<Animator>(goat.gameObject);
            Scene.Add<Goat>(goat.gameObject, "jumpPoints", spots, "animationCurve", new AnimationCurve());
            Scene.Frames(1);

            // The first jump lands on x = 3, returns the goat to Idle, marks that spot "Goated"
            // and sets VelocityX to 3, which is the target's x.
            goat.CurrentStateName = "Jump";
            Run(0.5f);
            Assert.Equal(new Vector3(3, 0, 0), goat.transform.position);
            Assert.Equal("Idle", goat.CurrentStateName);
            Assert.Equal("Goated", spots[1].GetComponent<LevelObject>().CurrentStateName);
            Assert.Equal(3f, animator.Parameters["VelocityX"]);
            // Both spots are now taken, so the next jump must end in "Final" within one frame.
            goat.CurrentStateName = "Jump";
            Scene.Frames(1);

            Assert.Equal("Final", goat.CurrentStateName);
        }

        [Fact]
        public void J44_RefillBonus_ResetsContainers_RebuildsDestroyed()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            // The refill bonus lasts 1 second.
            var refill = Scene.Asset<Bonus>("Refill", "_duration", 1f);
            var open = Lo("Box", "Open");
            var boxes = new List<GameObject> { open.gameObject, Lo("Crate", "Initial").gameObject };
            Scene.Make<ContainerController>("containers", boxes, "bonus", refill);
            Scene.Frames(1);
            // The crate is destroyed only after the controller has started, so the controller must
            // rebuild it rather than skip it.
            Object.Destroy(boxes[1]);
            Scene.Frames(1);

            // Activating the bonus resets the open box to "Initial" and brings the destroyed crate
            // back, active.
            refill.Activate();

            Assert.Equal("Initial", open.CurrentStateName);
            // Unity objects convert to false once destroyed. The assertion therefore expects the
            // list slot to hold a live object again, and the expected name shows it is a clone of
            // a clone of the original crate.
            Assert.True(boxes[1] && boxes[1].activeSelf);
            Assert.Equal("Crate(Clone)(Clone)", boxes[1].name);
        }

        [Fact]
        public void J45_Debuff_SlowsUnitAndFreezesProduction_UntilOver()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            // The curse lasts 1 second. "Tired" is the work debuff and is never activated here.
            var curse = Scene.Asset<ResourceValueProducerSpeedBonus>("Curse", "_duration", 1f);
            GameObject run = Scene.Object("Run"), work = Scene.Object("Work"), smoke = Scene.Object("Smoke");
            run.SetActive(false);
            smoke.SetActive(false);
            var unit = Lo("Unit", "Idle");
            var animator = Scene.Add<Animator>(unit.gameObject);
            Scene.Add<DebuffableComponent>(unit.gameObject, "moveDebuff", curse, "workDebuff", Scene.Asset<Bonus>("Tired"),
                "moveParticle", run, "workParticle", work, "restrictedStatesForParticles", new List<string> { "Swim" });
            var producer = Producer("Mill", "_productionTime", 10f);
            Scene.Add<DebuffableProductionBuilding>(producer.gameObject, "debuff", curse, "particles", smoke);
            // A second of running gives the mill some progress to freeze.
            Run(1f);
            float frozen = producer.Progress;

            curse.Activate();
            // Half a second into the curse, production progress has not moved, smoke shows, the
            // animator has "Slow" set and the run particle is on.
            Run(0.5f);
            Assert.Equal(frozen, producer.Progress);
            Assert.True(smoke.activeSelf);
            Assert.Equal(true, animator.Parameters["Slow"]);
            Assert.True(run.activeSelf);
            // "Swim" is in the restricted list, so the run particle must hide while swimming.
            unit.CurrentStateName = "Swim";
            Assert.False(run.activeSelf);
            // A further 0.6 s brings the total to 1.1 s, past the 1-second duration. Slow is then
            // cleared and production resumes.
            Run(0.6f);

            Assert.Equal(false, animator.Parameters["Slow"]);
            Assert.True(producer.Progress > frozen);
        }

        [Fact]
        public void J46_LuckySpawnAndPallet_ProductionDoneAtOnce_PalletAnimated()
        {
            // One saved LuckySpawn and a chance of 100 make the lucky spawn certain.
            Scene.WithManagers().SavePersistentResourceCount("LuckySpawn", 1);
            var level = Scene.RunningLevel();
            Scene.Make<NavGraph>();
            var money = Scene.Asset<Resource>("Money");
            var home = Scene.Point(0, 0);
            // The pallet point is linked to home; it is the point the handler is expected to
            // report.
            var pallet = Scene.Point(2, 0, home);
            var spot = Scene.Point(2, 1);
            var animator = Scene.Add<Animator>(Scene.Object("Pallet", spot.gameObject));
            var producer = Producer("Mine", "_product", new ResourceValue { Resource = money, Count = 1 },
                "_outPosition", pallet, "_basePosition", home, "_productionPoint", spot);
            Scene.Add<LuckySpawn>(producer.gameObject, "chance", 100);
            Scene.Add<PalletController>(producer.gameObject);
            NavGraphPoint produced = null;
            // The static handler records which point a product was produced at.
            PalletController.ResourceProducedHandler = p => produced = p;

            Scene.Frames(2);
            // The handler is cleared so that later tests do not call into this test's lambda.
            PalletController.ResourceProducedHandler = null;

            // Two frames are expected to yield 2 money and exactly two LUCKY_SPAWN logs, so
            // production finishes at once without waiting for a production time.
            Assert.Equal(2f, level.GetResourceCount(money));
            Assert.Equal(2, Logs.FindAll(l => l == "Error: LUCKY_SPAWN").Count);
            Assert.Equal(new[] { "idle", "work", "work end" }, animator.PlayedStates);
            Assert.Same(pallet, produced);
        }

        [Fact]
        public void J47_MoneyBoxFinal_SpawnsPrefabsWithParticles_EmptyStateKept()
        {
            Scene.WithManagers();
            var box = Lo("Box", "Closed");
            var spot = Scene.Object("Spot").transform;
            spot.position = new Vector3(2, 3, 0);
            var coin = Lo("Coin", "Idle").gameObject;
            // Both entries use the same coin prefab and spawn point. Only the first asks for a
            // "Drop" state.
            var money = Scene.Add<MoneyBox>(box.gameObject, "particles", Scene.Object("Sparks"), "spawnablePrefabs", new List<SpawnablePrefab>
            {
                new SpawnablePrefab { Prefab = coin, SpawnPoint = spot, State = "Drop" },
                new SpawnablePrefab { Prefab = coin, SpawnPoint = spot, State = "" }
            });
            Scene.Frames(1);
            // Toggling the component off and on must not double its reaction: Final is still
            // expected to give exactly four clones, one coin and one spark per entry.
            money.enabled = false;
            money.enabled = true;

            box.CurrentStateName = "Final";

            // Instantiate adds the "(Clone)" suffix, so the suffix picks out what was spawned, in
            // spawn order.
            var spawned = Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));
            Assert.Equal(new[] { "Coin(Clone)", "Sparks(Clone)", "Coin(Clone)", "Sparks(Clone)" }, Array.ConvertAll(spawned, t => t.name));
            Assert.All(spawned, t => Assert.Equal(spot.position, t.position));
            Assert.Equal("Drop", spawned[0].GetComponent<LevelObject>().CurrentStateName);
            // The second entry's clone keeps the prefab's own "Idle" state.
            Assert.Equal("Idle", spawned[2].GetComponent<LevelObject>().CurrentStateName);
        }

        [Fact]
        public void J48_Net_SlowsWhenOff_RespawnsOnExit_CatchesWhenOn()
        {
            Scene.WithManagers();
            var net = Lo("Net", "Off");
            Scene.Add<Net>(net.gameObject, "speed", 0.5f);
            Collider2D Fish(string name)
            {
                // The tag stays "Smth" while the name is changed, so the net sees an ordinary
                // tagged fish.
                var fish = Collider("Smth");
                fish.name = name;
                Scene.Add<NavGraphAgent>(fish.gameObject);
                return fish;
            }
            // The spawner's prefab is itself a fish named "Prefab", so its copies come out as
            // "Prefab(Clone)".
            var spawner = Scene.Make<Spawner>("prefab", Fish("Prefab").gameObject);
            spawner.transform.position = new Vector3(4, 0, 0);
            var first = Fish("Fish");
            Scene.Frames(1);

            // With the net "Off", a fish entering it is slowed to the net's speed of 0.5.
            net.gameObject.SendMessage("OnTriggerEnter2D", first);
            Assert.Equal(0.5f, first.GetComponent<NavGraphAgent>().Speed);
            // 0.6 s after the fish leaves, it is expected to be destroyed and replaced by a new
            // fish at the spawner's (4, 0, 0).
            net.gameObject.SendMessage("OnTriggerExit2D", first);
            Run(0.6f);
            var next = Array.Find(Object.FindObjectsOfType<Collider2D>(), c => c.name == "Prefab(Clone)");
            Assert.False(first);
            Assert.Equal(new Vector3(4, 0, 0), next.transform.position);
            // With the net "On", an entering fish is caught: it is destroyed and the net ends in
            // "Final".
            net.CurrentStateName = "On";
            net.gameObject.SendMessage("OnTriggerEnter2D", next);
            Scene.Frames(1);

            Assert.False(next);
            Assert.Equal("Final", net.CurrentStateName);
        }

        [Fact]
        public void J49_DarkBlocker_LightEntersOnly_Unblocked()
        {
            Scene.WithManagers();
            var dark = Lo("Dark", "Initial");
            Scene.Add<DarkBlocker>(dark.gameObject);
            Scene.Frames(1);

            // A collider tagged "Smth" is ignored, and only the "Light" tag unblocks the dark
            // object.
            dark.gameObject.SendMessage("OnTriggerEnter2D", Collider("Smth"));
            Assert.Equal("Initial", dark.CurrentStateName);
            dark.gameObject.SendMessage("OnTriggerEnter2D", Collider("Light"));

            Assert.Equal("Final", dark.CurrentStateName);
        }

        [Fact]
        public void J50_Marauder_StopsBuildingWhileInside_RestoresOnExit()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            // The tag "BuildingProduction" is what marks the mill for the marauder. Producer puts
            // the mill in "Work".
            var mill = Collider("BuildingProduction");
            var producer = Producer(mill.gameObject, "_productionTime", 10f);
            var state = mill.GetComponent<LevelObject>();
            var marauder = Scene.Make<MarauderComponent>().gameObject;
            Scene.Frames(1);

            // The marauder's entry switches the building to "StopWorking" and holds production
            // still for a whole second.
            marauder.SendMessage("OnTriggerEnter2D", mill);
            Assert.Equal("StopWorking", state.CurrentStateName);
            float stopped = producer.Progress;
            Run(1f);
            Assert.Equal(stopped, producer.Progress);
            // On exit, the building goes back to "Work" and production advances again.
            marauder.SendMessage("OnTriggerExit2D", mill);
            Run(1f);

            Assert.Equal("Work", state.CurrentStateName);
            Assert.True(producer.Progress > stopped);
        }

        [Fact]
        public void J51_Swim_WaterFlagWhileInWater()
        {
            // No managers are needed here; only the animator's "Water" flag is checked.
            Scene.Fresh();
            var animator = Scene.Make<Animator>();
            Scene.Add<SwimComponent>(animator.gameObject, "waterTag", "Water", "animator", animator);
            var water = Collider("Water");

            animator.gameObject.SendMessage("OnTriggerEnter2D", water);
            Assert.Equal(true, animator.Parameters["Water"]);
            animator.gameObject.SendMessage("OnTriggerExit2D", water);

            Assert.Equal(false, animator.Parameters["Water"]);
        }

        [Fact]
        public void J52_Helicopter_PicksUpRescued_DropsAtLandingPoint()
        {
            Scene.WithManagers();
            Scene.RunningLevel();
            var collect = Scene.Asset<Task>("Collect");
            var landing = Scene.Object("Landing");
            // The landing point is found by its "LandingPoint" tag and placed at (5, 5).
            landing.tag = "LandingPoint";
            landing.transform.position = new Vector3(5, 5, 0);
            var victim = Lo("Victim", "Idle", collect);
            var helicopter = Scene.Object("Helicopter");
            Scene.Add<HelicopterComponent>(helicopter, "collectVictimTask", collect);
            // The helicopter acts as the worker for the victim's collect task.
            Worker(helicopter, victim);

            victim.gameObject.SendMessage("OnMouseDown");
            Run(0.5f);

            Assert.Equal(new Vector3(5, 5, 0), victim.transform.position);
            Assert.Equal("RunToBase", victim.CurrentStateName);
            // Logs must hold exactly a pick-up followed by a drop-off.
            Assert.Equal(new[] { "Log: PickUp", "Log: DropOff" }, Logs);
        }

        [Fact]
        public void J53_MagicIndicator_ShowOnFirstGain_HideAtZero()
        {
            Scene.WithManagers();
            var level = Scene.RunningLevel();
            var mana = Scene.Asset<Resource>("Mana");
            var seen = new List<string>();
            UnityEvent show = new UnityEvent(), hide = new UnityEvent();
            show.AddListener(() => seen.Add("show"));
            hide.AddListener(() => seen.Add("hide"));
            Scene.Make<MagicIndicator>("Show", show, "Hide", hide, "_resource", mana);

            // The first gain fires Show, the second fires nothing, and dropping back to 0 fires
            // Hide. The expected sequence is exactly show then hide.
            level.AddResources(mana, 1);
            level.AddResources(mana, 1);
            level.AddResources(mana, -2);

            Assert.Equal(new[] { "show", "hide" }, seen);
        }

        [Fact]
        public void J54_HoleAndEpic50_TakeUnitSprites_MaskByLevel()
        {
            Scene.WithManagers();
            // The level number is the text "7", which MaskSwitcher matches against its number 7.
            Scene.RunningLevel("_levelNum", "7");
            HolableUnit Unit(int id)
            {
                var go = Scene.Object("Unit");
                Transform body = Scene.Add<SpriteRenderer>(Scene.Object("Body", go)).transform, shadow = Scene.Add<SpriteRenderer>(Scene.Object("Shadow", go)).transform;
                go.AddComponent<SimpleYSorter>();
                return Scene.Add<HolableUnit>(go, "ID", id, "BodySprite", body, "ShadowSprite", shadow);
            }
            // a has ID 1, while b and c share ID 2, the ID Epic50 targets below.
            HolableUnit a = Unit(1), b = Unit(2), c = Unit(2);
            Scene.Add<MaskSwitcher>(a.BodySprite.gameObject, "nums", new List<int> { 7 });
            Scene.Frames(1);
            // On level 7 the switcher shows a's body outside the mask.
            Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, a.BodySprite.GetComponent<SpriteRenderer>().maskInteraction);
            var hole = Scene.Make<SpriteRenderer>();
            hole.sortingLayerName = "Hole";
            var pit = Scene.Object("Pit").transform;

            // Falling into the hole re-parents a's body under the hole, puts it on the "Hole"
            // layer with order 10 and turns off a's Y sorter.
            Scene.Add<Hole>(hole.gameObject, "myTransform", hole.transform).Fall();
            var body = a.BodySprite.GetComponent<SpriteRenderer>();
            Assert.Same(hole.transform, a.BodySprite.parent);
            Assert.Equal(("Hole", 10, SpriteMaskInteraction.VisibleOutsideMask), (body.sortingLayerName, body.sortingOrder, body.maskInteraction));
            Assert.False(a.GetComponent<SimpleYSorter>().enabled);
            // Epic50 takes only units with ID 2. b's shadow moves under the pit with layer "Pit"
            // and order 9, while a's shadow stays under the hole.
            var epic = Scene.Make<Epic50>("myTransform", pit, "useOnlyTargerID", true, "targetID", 2, "childrensLayerName", "Pit");
            epic.Fall();
            var shadow = b.ShadowSprite.GetComponent<SpriteRenderer>();
            Assert.Same(pit, b.ShadowSprite.parent);
            Assert.Same(hole.transform, a.ShadowSprite.parent);
            Assert.Equal(("Pit", 9), (shadow.sortingLayerName, shadow.sortingOrder));
            // Releasing returns b's and c's sprites to their own units on the "LevelObjects" layer
            // and turns their Y sorters back on. The sort order returns to 0 only after one more
            // frame.
            epic.Release();

            Assert.Same(b.transform, b.ShadowSprite.parent);
            Assert.Same(c.transform, c.BodySprite.parent);
            Assert.Equal("LevelObjects", shadow.sortingLayerName);
            Assert.True(b.GetComponent<SimpleYSorter>().enabled && c.GetComponent<SimpleYSorter>().enabled);
            Scene.Frames(1);
            Assert.Equal(0, shadow.sortingOrder);
            Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void J55_Highlight_MaterialOnHover_AdvancedGlowSweeps()
        {
            Scene.Fresh();
            // The materials have no shader; only their identity and names are checked.
            Material own = Mat("Own"), lit = Mat("Lit");
            var plain = Scene.Make<SpriteRenderer>();
            var glowing = Scene.Make<SpriteRenderer>();
            plain.sharedMaterial = glowing.sharedMaterial = own;
            Scene.Add<Level.Highlight>(plain.gameObject, "_highlightMaterial", lit);
            Scene.Add<AdvancedHighlight>(glowing.gameObject, "_highlightMaterial", lit, "_advancedMaterial", Mat("Glow"), "_boundingRenderer", glowing);
            Scene.Frames(1);

            plain.gameObject.SendMessage("OnMouseEnter");
            glowing.gameObject.SendMessage("OnMouseEnter");
            Assert.Same(lit, plain.sharedMaterial);
            // The advanced highlight swaps in an instance of the glow material, which Unity names
            // with an "(Instance)" suffix.
            Assert.Equal("Glow (Instance)", glowing.sharedMaterial.name);
            // After 23.6 s of hovering, the gradient offset's y is still within -9 to 9, and
            // exactly one glow is counted.
            Run(23.6f);
            Assert.InRange(glowing.sharedMaterial.GetVector(Shader.PropertyToID("_Gradien_offset")).y, -9f, 9f);
            Assert.Equal(1, AdvancedHighlight.ConcurrentGlows);
            plain.gameObject.SendMessage("OnMouseExit");
            glowing.gameObject.SendMessage("OnMouseExit");

            // Leaving restores each renderer's own material and brings the static glow count back
            // to 0.
            Assert.Same(own, plain.sharedMaterial);
            Assert.Same(own, glowing.sharedMaterial);
            Assert.Equal(0, AdvancedHighlight.ConcurrentGlows);
        }

        [Fact]
        public void J56_ContextMenuShow_ActiveButtonsOnCircle()
        {
            Scene.Fresh();
            var buttons = Scene.Object("Buttons");
            // There are four buttons; the third is turned off, and so is the parent, which Show
            // must activate.
            var kids = Array.ConvertAll(new int[4], _ => Scene.Object("Button", buttons).transform);
            kids[2].gameObject.SetActive(false);
            buttons.SetActive(false);
            Scene.Add<CircleLayoutGroup>(buttons, "distanceFromCenter", 100f);

            Scene.Make<Level.ContextMenu.ContextMenu>("_buttons", buttons.transform).Show();

            Assert.True(buttons.activeSelf);
            // Three active buttons sit 120 degrees apart, starting at the top. With radius 100
            // they fall at (0, 100), (100·sin 120 = 86.603, 100·cos 120 = -50) and (-86.603, -50).
            // The inactive button stays at (0, 0).
            Near(0, 100, kids[0].localPosition);
            Near(86.603f, -50, kids[1].localPosition);
            Near(0, 0, kids[2].localPosition);
            Near(-86.603f, -50, kids[3].localPosition);
        }

        [Fact]
        public void J57_EnableObjects_InTurnAfterDelay_HiddenObjectsAtLoad()
        {
            Scene.Fresh();
            GameObject a = Scene.Object("A"), b = Scene.Object("B");
            a.SetActive(false);
            b.SetActive(false);
            var enabler = Scene.Make<EnableObjects>("objects", new List<GameObject> { a, b }, "delayBeforeEnable", 1f);
            Scene.Frames(1);

            // The first call enables a after the 1-second delay, not at 0.9 s, and leaves b off.
            enabler.EnableObject();
            Run(0.9f);
            Assert.False(a.activeSelf);
            Run(0.2f);
            Assert.Equal((true, false), (a.activeSelf, b.activeSelf));
            // Two calls with only b left enable b, and the surplus call must log nothing.
            enabler.EnableObject();
            enabler.EnableObject();
            Run(1.1f);

            Assert.True(b.activeSelf);
            Assert.Empty(Logs);
            // CollectorObject and DeveloperObject hide their own objects as soon as they are made.
            Assert.False(Scene.Make<CollectorObject>().gameObject.activeSelf);
            Assert.False(Scene.Make<DeveloperObject>().gameObject.activeSelf);
        }

        [Fact]
        public void J58_VisualHelpers_ColourDirectionLineKeys()
        {
            Scene.Fresh();
            var tree = Scene.Make<SpriteRenderer>();
            // The multiply colour is expected on the renderer's material after the first frame.
            Scene.Add<TreeShader>(tree.gameObject, "_multiplyColor", new Color(1, 0, 0, 1));
            var animator = Scene.Make<Animator>();
            Scene.Add<SequenceSelector>(animator.gameObject, "direction", 3);
            Scene.Add<FortEpic>(animator.gameObject);
            var line = Scene.Make<LineRenderer>();
            var end = Scene.Object("End").transform;
            end.position = new Vector3(1, 2, 0);
            Scene.Add<LineRendererEditor>(line.gameObject, "point0", Scene.Object("Start").transform, "point1", end);
            var camera = Scene.Make<UniversalAdditionalCameraData>();
            Scene.Make<SwitchPostProcessing>();
            // Both keys are pressed before the frame. The checks then expect only "riddle done" to
            // have played and post-processing to be on.
            PressKey(KeyCode.A);
            PressKey(KeyCode.F11);
            Scene.Frames(1);

            Assert.Equal(new Color(1, 0, 0, 1), tree.sharedMaterial.GetColor(Shader.PropertyToID("_multiplyColor")));
            Assert.Equal(3f, animator.Parameters["Direction"]);
            Assert.Equal(new[] { "riddle done" }, animator.PlayedStates);
            // The line's second point follows the End transform at (1, 2).
            Assert.Equal(end.position, line.GetPosition(1));
            Assert.True(camera.renderPostProcessing);
        }

        [Fact]
        public void J58_BadDirectionOrNoRenderer_LoggedOrSkipped()
        {
            Scene.Fresh();
            var animator = Scene.Make<Animator>();
            // Direction 9 is reported as incorrect yet is still written to the parameter.
            Scene.Add<SequenceSelector>(animator.gameObject, "direction", 9);
            // A TreeShader without a renderer is skipped silently, so Logs holds only the
            // direction error.
            Scene.Make<TreeShader>();
            var line = Scene.Make<LineRendererEditor>();
            Scene.Frames(1);

            // A LineRendererEditor without a line renderer ends up disabled.
            Assert.False(line.enabled);
            Assert.Equal(new[] { "Error: Incorrect animation direction on Animator" }, Logs);
            Assert.Equal(9f, animator.Parameters["Direction"]);
        }

        [Fact]
        public void J59_EditorTools_SpritesFound_HelloLogged_GizmosDrawn()
        {
            Scene.Fresh();
            Scene.Make<EventManager>();
            var list = Sprites("helmet_speed_big", "helmet_speed_locked", "helmet_speed_normal", "helmet01_btn_hover", "helmet01_btn_normal", "helmet01_btn_pressed");
            var item = Scene.Asset<EquipItem>("Helm", "spriteList", list);
            item.LoadSprites();
            // The first three sprites in the list become the window, locked and bought icons, in
            // that order, and the remaining sprites form BigButtonSprites.
            Assert.Equal(list.SpriteList, new[] { item.SpriteForWindow, item.LockedIconSprite, item.BoughtIconSprite }.Concat(item.BigButtonSprites));
            var tools = Scene.Object("Tools");
            tools.AddComponent<CircleCollider2D>();
            Scene.Add<CustomEditorButtonsExample>(tools);
            Scene.Add<CircleGizmo>(tools);
            Scene.Add<PiecePlace>(tools);
            Scene.Add<Beholder>(tools);
            // The two angle entries are both 90 degrees.
            var angles = Scene.Add<NavGraphAnglesToDirections>(tools, "navGraphSettings", Scene.Asset<NavGraphSettings>("S", "_possibleDirections", new[] { 90f, 90f }));
            Scene.Frames(1);

            // SayHello adds one log, and drawing gizmos must add none.
            tools.SendMessage("SayHello");
            tools.SendMessage("OnDrawGizmos");

            Assert.Equal(new[] { "Log: Hello from custom editor" }, Logs);
            var directions = Scene.Get<Vector3[]>(angles, "directions");
            // Each direction turns a further 90 degrees: 90 gives (0, 1), and 90 + 90 = 180 gives
            // (-1, 0).
            Near(0, 1, directions[0]);
            Near(-1, 0, directions[1]);
        }

        [Fact]
        public void J59_LoadSpritesMissingButtonSprite_LoggedAndKept()
        {
            Scene.Fresh();
            // The list holds only a hover button sprite, so loading is expected to log ":(" and
            // leave BigButtonSprites empty.
            var item = Scene.Asset<EquipItem>("Helm", "spriteList", Sprites("helmet01_btn_hover"));

            item.LoadSprites();

            Assert.Equal(new[] { "Error: :(" }, Logs);
            Assert.Empty(item.BigButtonSprites);
        }

        [Fact]
        public void J60_TweenSamples_MoveThereAndBack()
        {
            Scene.Fresh();
            Transform a = Scene.Object("A").transform, b = Scene.Object("B").transform, target = Scene.Object("T").transform;
            b.position = new Vector3(1, 0, 0);
            Scene.Make<Basics>("cubeA", a, "cubeB", b);
            Scene.Make<Sequences>("target", target);

            // After one second a is at (-2, 2) and b at (-1, 2).
            Run(1f);
            Near(-2, 2, a.position);
            Near(-1, 2, b.position);
            // After two seconds a is back at the origin, and the target is at (4, 2) with a y
            // scale of 0.2.
            Run(1f);
            Near(0, 0, a.position);
            Near(4, 2, target.position);
            Assert.Equal(0.2f, target.localScale.y, 3);
            // After eight seconds the target is back at the origin with a y scale of 1.
            Run(6f);

            Near(0, 0, target.position);
            Assert.Equal(1f, target.localScale.y, 3);
        }

        /// <summary>
        /// The argument is either an existing GameObject or the name of a new one; any other type
        /// fails the string cast. The only declared state is the initial one, and it carries the
        /// given tasks.
        /// </summary>
        private static LevelObject Lo(object at, string state, params Task[] tasks) =>
            Scene.Add<LevelObject>(at as GameObject ?? Scene.Object((string) at), "_initialState", state, "_states",
                new List<LevelObjectState> { new LevelObjectState { Name = state, Tasks = new List<Task>(tasks) } });

        // A producer on a level object in "Work", its one working state.
        private static ObjectProducerComponent Producer(object at, params object[] fields) => Scene.Add<ObjectProducerComponent>(
            Lo(at, "Work").gameObject, fields.Concat(new object[] { "_workingStates", new List<string> { "Work" } }).ToArray());

        /// <summary>
        /// Name and tag are both set to the given text, so a caller can rename the object, as Fish
        /// does, while keeping the tag.
        /// </summary>
        private static Collider2D Collider(string tag)
        {
            var go = Scene.Object(tag);
            go.tag = tag;
            return go.AddComponent<CircleCollider2D>();
        }

        // A worker based 1 unit from the target's work place, after the first frame.
        private static void Worker(GameObject unit, LevelObject target)
        {
            // A TaskManager is made on each call, so a test calls Worker only once.
            Scene.Make<TaskManager>();
            var home = Scene.Point(0, 0);
            // The target's single waypoint is at (1, 0) and linked to home at the origin.
            Scene.Add<WorkComponent>(target.gameObject, "_waypoints", new List<NavGraphPoint> { Scene.Point(1, 0, home) });
            Scene.Add<NavGraphAgent>(unit, "_speed", 10f);
            Scene.Add<RunnerComponent>(unit, "_basePoint", home);
            Scene.Add<WorkerComponent>(unit);
            Scene.Frames(1);
        }

        /// <summary>
        /// With no shader, the material serves only as a named object for identity checks.
        /// </summary>
        private static Material Mat(string name) => new Material((Shader) null) { name = name };

        /// <summary>
        /// The sprites have no texture and default rect and pivot; only their names differ.
        /// </summary>
        private static ScriptableSpriteList Sprites(params string[] names) => Scene.Asset<ScriptableSpriteList>("List", "_spriteList",
            new List<string>(names).ConvertAll(n => { var s = Sprite.Create(null, default, default); s.name = n; return s; }));

        /// <summary>
        /// x and y are compared to three decimal places, and z is ignored.
        /// </summary>
        private static void Near(float x, float y, Vector3 v)
        {
            Assert.Equal(x, v.x, 3);
            Assert.Equal(y, v.y, 3);
        }
    }
}
