/*
 * Runs the game without a window through its splash, main and first level scenes, prints what
 * happens and exits with 1 on failure. Three builder methods are registered as scenes. Each builds
 * its game objects inactive, sets component fields by name through Fill, then switches them on
 * together, so components wake with their fields already set. Until steps fixed 0.05 second
 * frames, and after every frame or click Watch reports a changed scene or splash sprite. The
 * top-level variables keep references that let the script press the map button, start, house and
 * bonus in order, while manager listeners print game events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belmera.Common.Audio;
using Belmera.Common.Events;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Common.SceneManagement;
using Belmera.Common.Triggers;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.Level;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using Level;
using Level.Bonuses;
using Profile;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameLevel = Belmera.Game.Level.Level;

// The engine's part: folders, three scenes made of the game's classes, frames, clicks.
const float Dt = 0.05f;
const string LevelScene = "Level1";

// Walks up from the working directory, and then from the executable's folder, to the first folder
// holding Program.sln; the streaming assets and the splash list are read relative to it.
string root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
// A new GUID-named folder under the temp path for every run, so no file from an earlier run is in
// it.
string save = Path.Combine(Path.GetTempPath(), "program-example", Guid.NewGuid().ToString("N"));
Directory.CreateDirectory(save);
EngineHost.SetPaths(Path.Combine(root, "StreamingAssets"), save);
// Keeps the first ';'-separated field of every non-empty line not starting with '#'; Watch names
// the splashes it sees from this list, in order.
string[] splashNames = File.ReadAllLines(Path.Combine(root, "StreamingAssets", "Splash", "config.csv"))
    .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split(';')[0]).ToArray();

// Parentless objects made by Go wait here, inactive, until Activate switches them on at the end of
// a builder.
var roots = new List<GameObject>();
var mapButtons = new List<LevelButton>();
var items = new List<EquipItem>();
// Last scene name Watch reported; it starts empty, so the first named scene gets printed.
string scene = "";
Image logo = null;
Sprite splash = null;
int splashCount = 0;
// Filled by the builders: level1 is the first map button, and start and bonus are the level's
// buttons; each stays null until its scene is built.
Button level1 = null, start = null, bonus = null;
LevelObject house = null;
Resource gold = null;

EngineHost.RegisterScene("Splash", BuildSplash);
EngineHost.RegisterScene(SplashManager.MAIN_SCENE, BuildMain);
EngineHost.RegisterScene(LevelScene, BuildLevel);

SceneManager.LoadScene("Splash");
Watch();
// Up to 15 seconds, about 300 frames of 0.05 s, for the splash scene to hand over to the main
// scene.
bool mainLoaded = Until(() => scene == SplashManager.MAIN_SCENE, 15);
bool levelLoaded = false;
if (mainLoaded)
{
    // A condition that never holds just runs frames: 0.2 s is about four frames, so the new scene
    // settles before its state is printed.
    Until(() => false, 0.2f);
    Say("map: " + string.Join(", ", mapButtons.Select(b => $"{b.LevelScene} {(b.Button.interactable ? "open" : "locked")}")));
    Say("shop: " + string.Join(", ", items.Select(i => $"{i.name} {i.Price} {(i.IsBought ? "bought" : "for sale")}")) + ", money "
        + ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>().GetPersistentResourceCount("Money"));
    // The first map button is pressed only when it was made interactable; otherwise the level
    // never loads and the run ends with 1.
    if (level1.interactable)
    {
        Click("Level1 on the map", level1.onClick.Invoke);
    }
    levelLoaded = Until(() => scene == LevelScene, 1);
}
// The start button sits in a window created hidden, so the script waits up to 2 s for it to become
// active before pressing it.
if (levelLoaded && Until(() => start.gameObject.activeInHierarchy, 2))
{
    Until(() => false, 0.3f);
    Click("start", start.onClick.Invoke);
    Until(() => false, 0.5f);
    // SendMessage calls OnMouseDown on the house's components, as a mouse click would.
    Click($"{house.name} (state {house.CurrentStateName})", () => house.gameObject.SendMessage("OnMouseDown"));
    bool used = false;
    // Presses the bonus once, on the first frame it is interactable, and keeps stepping until
    // level time reaches 8 s or 10 s of frames have passed.
    Until(() =>
    {
        if (!used && bonus.interactable)
        {
            Click("bonus button", bonus.onClick.Invoke);
            used = true;
        }
        return GameLevel.Instance.CurrentLevelTime >= 8;
    }, 10);
    Say($"end: {house.name} {house.CurrentStateName}, {gold.name} {GameLevel.Instance.GetResourceCount(gold)}");
}

// Off Windows there is no user32 for the window title call: not a fault of the start.
var errors = EngineHost.Logs.Where(l => l.StartsWith("Exception:")
    && !(l.Contains("DllNotFoundException") && l.Contains("user32") && !OperatingSystem.IsWindows())).ToList();
// Every exception line is printed, but the user32 ones left out of errors appear as a short note,
// so only lines in errors count toward the exit code.
foreach (string l in EngineHost.Logs.Where(l => l.StartsWith("Exception:")))
{
    Console.WriteLine(errors.Contains(l) ? l : "(no user32 on this system: window title not set)");
}
Console.WriteLine($"Main loaded: {mainLoaded}, {LevelScene} loaded: {levelLoaded}");
// Exit code 1 when a counted exception occurred or either scene did not load, else 0.
return errors.Count > 0 || !mainLoaded || !levelLoaded ? 1 : 0;

void Say(string text)
{
    // Adds the level clock only once a level exists and has started; the ?. lets this run in
    // scenes with no level.
    string lt = GameLevel.Instance?.Started == true ? $" level {GameLevel.Instance.CurrentLevelTime,4:0.00}" : "";
    Console.WriteLine($"[{EngineHost.Time,5:0.00}{lt}] {text}");
}

void Watch()
{
    // Compares against the last reported values, so each scene or splash change prints once,
    // however many frames it lasts.
    if (EngineHost.ActiveScene != scene)
    {
        scene = EngineHost.ActiveScene;
        Say($"scene \"{scene}\" loaded");
    }
    if (logo != null && logo.sprite != splash)
    {
        splash = logo.sprite;
        // The modulo wraps the name index: with two names, the third change is named by the first.
        Say($"splash {splashNames[splashCount++ % splashNames.Length]} shown");
    }
}

void Click(string what, Action click)
{
    Say("click: " + what);
    click();
    // Checks at once, so a change the click caused is reported without waiting for a frame.
    Watch();
}

void Frame()
{
    EngineHost.Step(Dt);
    Watch();
}

bool Until(Func<bool> done, float seconds)
{
    // Checks done before every frame and stops early when it holds; the final done() call lets a
    // condition met on the last frame still count as success.
    for (float t = 0; t < seconds && !done(); t += Dt)
    {
        Frame();
    }
    return done();
}

void BuildSplash()
{
    Managers();
    var canvas = Go("Canvas", null, true);
    logo = Add<Image>(Go("Logo", canvas));
    Add<SplashManager>(canvas, "_logo", logo);
    // Switches on the canvas, so SplashManager wakes with its _logo already set.
    Activate();
}

void BuildMain()
{
    Managers();
    var ui = Go("Canvas", null, true);
    Add<BlackRect>(Go("BlackRect", ui));
    var map = Go("Map", ui);
    Add<Map.Map>(map, "_scrollRect", Add<ScrollRect>(map));
    // Each entry is a scene name, the level its button waits for, and a bonus level number: Level1
    // follows itself, Level2 follows Level1, and BonusLevel1 follows Level2 as bonus 1.
    foreach ((string level, string after, int num) in
        new[] { (LevelScene, LevelScene, 0), ("Level2", LevelScene, 0), ("BonusLevel1", "Level2", 1) })
    {
        var go = Go(level, map);
        Add<Image>(go).sprite = Blank();
        var button = Add<Button>(go);
        // The foreach variables are fresh for each entry, so every button switches to its own
        // scene.
        button.onClick.AddListener(() => SceneSwitcher.Instance.SwitchScene(level));
        // ??= keeps only the first button, which is Level1's.
        level1 ??= button;
        // Six star sprite fields, _stars0Sprite to _stars5Sprite, each get their own blank sprite
        // and are appended as name/value pairs.
        var stars = Enumerable.Range(0, 6).SelectMany(i => new object[] { $"_stars{i}Sprite", Blank() });
        mapButtons.Add(Add<LevelButton>(go,
            new object[] { "_levelScene", level, "_activeAfterLevel", after, "_bonusLevelNum", num }.Concat(stars).ToArray()));
    }

    var shop = Go("ShopWindow", ui);
    var win = Hide(Go("Window", shop));
    var buy = Go("Button", win);
    Add<Image>(buy);
    // Money is made persistent, and Level reads persistent counts from the active profile, not
    // from its own table.
    Add<ShopWindow>(shop, "moneyResource", Asset<Resource>("Money", "_persistent", true), "title", Text("Title", win),
        "description", Text("Description", win), "setName", Text("SetName", win), "price", Text("Price", buy),
        "itemImage", Add<Image>(Go("Item", win)), "button", Add<Button>(buy), "window", win,
        "buyText", Go("BuyText", buy), "equipText", Go("EquipText", buy), "buyButtonSprites", Blanks(4),
        "selectButtonSprites", Blanks(3), "setIndicators", new List<SetIndicator>(), "setIcons", new List<SetIcon>());
    var group = Go("HelmetGroup", ui);
    var big = Go("BigIcon", group);
    var setIcon = Go("SetIcon", group);
    var buttons = new List<EquipButton>();
    var equipGroup = Add<EquipButtonGroup>(group, "icon", Add<Image>(big), "setIcon", Add<SetIcon>(setIcon,
        "_enabledSprite", Blank(), "_disabledSprite", Blank(), "_icon", Add<Image>(Go("Icon", setIcon))), "equipBtns", buttons);
    Add<Button>(big);
    // Two helmet items priced 100 and 250; each button is tied to its item through items[^1], the
    // item just added.
    foreach ((string name, Set set, int price) in new[] { ("Helmet_Speed", Set.Speed, 100), ("Helmet_Work", Set.Work, 250) })
    {
        var go = Go(name, group);
        Add<Image>(go);
        Add<Button>(go);
        var tag = Go("PriceTag", go);
        items.Add(Asset<EquipItem>(name, "Price", price, "Set", set, "Part", EquipPart.Helmet, "BoughtIconSprite", Blank(),
            "LockedIconSprite", Blank(), "SpriteForWindow", Blank(), "BigButtonSprites", Blanks(3), "DollSprite", Blank()));
        buttons.Add(Add<EquipButton>(go, "equipButtonGroup", equipGroup, "selector", Hide(Go("Selector", go)),
            "itemIcon", Add<Image>(Go("Icon", go)), "equipItem", items[^1], "priceText", Text("Price", tag), "priceTag", tag));
    }

    var options = Go("Options", ui);
    var ow = Hide(Go("Window", options));
    Add<Options>(options, "_window", ow, "_soundSlider", Add<Slider>(Go("Sound", ow)), "_musicSlider", Add<Slider>(Go("Music", ow)),
        "_fullscreenToggle", Add<Toggle>(Go("Fullscreen", ow)), "_tutorialToggle", Add<Toggle>(Go("Tutorial", ow)),
        "_cursorToggle", Add<Toggle>(Go("Cursor", ow)));
    Activate();
}

void BuildLevel()
{
    Managers();
    // Tagged MainCamera so that Camera.main finds it.
    Add<Camera>(Go("Main Camera")).gameObject.tag = "MainCamera";
    gold = Asset<Resource>("Gold");
    // The repair task gets a cost of 5 gold out of the 10 the config starts with, a 1.5 s duration
    // and Repaired as its result state.
    var repair = Asset<Task>("Repair", "_cost", Gold(5), "_duration", 1.5f, "_resultState", "Repaired");
    // A needed count of 0; TriggerHandler fires as soon as it starts when its needed count is 0.
    var click = Asset<BonusButtonTrigger>("ClickToStart", "_neededCount", 0, "_possibleBonuses", new List<Bonus>());
    var config = Asset<MegaraLevelConfig>("Level1Config", "_levelNum", "1", "_initialResources", Gold(10), "_restrictedTasks",
        new List<Task>(), "_showClickToStartTrigger", click);
    var level = Go("Level");
    Add<MegaraLevel>(level, "_levelConfig", config);
    Add<TaskManager>(level);
    Add<NavGraph>(level);

    // Nav points: home (0,0), a corner (3,0) next to home, the door (3,4) next to the corner, the
    // mine exit (-3,0) next to home and the production point (-3,2) next to the exit. Home to door
    // is 3 + 4 = 7 units, which takes 2 s at speed 3.5 and 1 s while the run speed bonus doubles
    // it.
    var home = Point(0, 0);
    var door = Point(3, 4, Point(3, 0, home));
    var mineOut = Point(-3, 0, home);
    var h = Go("House");
    // The house starts Broken with the repair task; Repaired has no tasks.
    house = Add<LevelObject>(h, "_states", new List<LevelObjectState>
    {
        new LevelObjectState { Name = "Broken", Tasks = new List<Task> { repair } },
        new LevelObjectState { Name = "Repaired", Tasks = new List<Task>() }
    }, "_initialState", "Broken");
    Add<WorkComponent>(h, "_waypoints", new List<NavGraphPoint> { door });
    var worker = Go("Worker");
    Add<NavGraphAgent>(worker, "_speed", 3.5f);
    Add<RunnerComponent>(worker, "_basePoint", home);
    Add<WorkerComponent>(worker);
    var mine = Go("Mine");
    Add<LevelObject>(mine, "_states", new List<LevelObjectState> { new LevelObjectState { Name = "Work" } }, "_initialState", "Work");
    // The mine stays in its Work state, so once the level starts it makes 2 gold every 2 s: 40
    // frames at 0.025 progress each.
    Add<ObjectProducerComponent>(mine, "_product", new ResourceValue { Resource = gold, Count = 2 }, "_productionTime", 2f,
        "_outPosition", mineOut, "_basePosition", home, "_productionPoint", Point(-3, 2, mineOut), "_workingStates", new List<string> { "Work" });

    var ui = Go("Canvas", null, true);
    Add<BlackRect>(Go("BlackRect", ui));
    var sb = Go("StartButton", ui);
    var sw = Hide(Go("Window", sb));
    var startButton = Add<StartButton>(sb, "_window", sw);
    start = Add<Button>(Go("Start", sw));
    start.onClick.AddListener(startButton.Click);

    var bb = Go("BonusButton", ui);
    var background = Add<Image>(bb);
    bonus = Add<Button>(bb);
    var sound = Asset<AudioData>("BonusSound");
    // Cooldown 1 s and a bonus lasting 3 s; one sound serves all three sound fields.
    var bonusButton = Add<BonusButton>(bb, "_backgroundImage", background, "_image", Add<Image>(Go("Fill", bb)), "_button", bonus,
        "_cooldown", 1f, "_bonus", Asset<RunnerSpeedBonus>("RunSpeed", "_duration", 3f), "_activateSound", sound, "_readySound", sound,
        "_deactivateSound", sound, "_normalSprite", Blank(), "_activeSprite", Blank(), "_disabledSprite", Blank(), "_particles",
        Hide(new GameObject("Particles")), "_loopParticlesPrefab", Hide(new GameObject("LoopParticles")), "_titleKey", "RunSpeed",
        "_descriptionKey", "Active_RunSpeed");
    bonus.onClick.AddListener(bonusButton.Activate);
    Activate();
}

// Reads gold when called, not when defined, so it must run after BuildLevel has set gold.
List<ResourceValue> Gold(float count) => new List<ResourceValue> { new ResourceValue { Resource = gold, Count = count } };

// Each point is its own inactive root object; neighbours are passed in, so a point is built after
// the points it lists.
NavGraphPoint Point(float x, float y, params NavGraphPoint[] neighbours)
{
    var go = Go("Point");
    go.transform.position = new Vector3(x, y, 0);
    return Add<NavGraphPoint>(go, "_neighbours", new List<NavGraphPoint>(neighbours));
}

void Managers()
{
    // Built inactive so all five managers are added before any of them wakes, then switched on
    // together.
    var go = new GameObject("Managers");
    go.SetActive(false);
    go.AddComponent<EventManager>();
    go.AddComponent<ProfileManager>();
    go.AddComponent<LocalizationManager>();
    go.AddComponent<AudioManager>();
    go.AddComponent<SceneSwitcher>();
    go.SetActive(true);
    var ev = EventManager.Instance;
    // These listeners only print. The resource one prints the change and then the new total read
    // back from the level.
    ev.AddEventListener<TriggerHandlerEvent>(e => Say("click-to-start trigger: start window shown"));
    ev.AddEventListener<LevelEvent>(e => Say($"level {e.EventSubtype}"));
    ev.AddEventListener<LevelObjectEvent>(e => Say($"{e.Target.name}: state {e.Target.CurrentStateName}"));
    ev.AddEventListener<ResourceValueEvent>(e =>
        Say($"{e.Target.Resource.name} {e.Target.Count:+0;-0} = {GameLevel.Instance.GetResourceCount(e.Target.Resource)}"));
    ev.AddEventListener<RunnerComponentEvent>(e => Say($"{e.Target.name} arrived at its spot"));
    ev.AddEventListener<WorkComponentEvent>(e => Say($"{e.Target.name}: work {(e.Target.WorkStarted ? "started" : "ended")}"));
    ev.AddEventListener<TaskInQueueEvent>(e => Say($"task {e.Target.Task.name} completed"));
    ev.AddEventListener<BonusButtonEvent>(e => Say($"bonus button: {e.EventSubtype}"));
    ev.AddEventListener<BonusEvent>(e => Say($"bonus {e.Target.name} {e.EventSubtype}"));
}

GameObject Go(string name, GameObject parent = null, bool ui = false)
{
    var go = new GameObject(name);
    // Parentless objects start inactive and wait in roots for Activate. Children need no flag of
    // their own, since an inactive parent keeps them inactive too.
    if (parent == null)
    {
        go.SetActive(false);
        roots.Add(go);
    }
    else
    {
        go.transform.parent = parent.transform;
    }
    // Canvas roots and every child get a RectTransform, which replaces the plain Transform, so UI
    // components can lay them out.
    if (ui || parent != null)
    {
        go.AddComponent<RectTransform>();
    }
    return go;
}

void Activate()
{
    // Activating all roots at once wakes their components only after the whole scene is built;
    // clearing the list keeps the next builder from touching them.
    foreach (var go in roots)
    {
        go.SetActive(true);
    }
    roots.Clear();
}

GameObject Hide(GameObject go)
{
    go.SetActive(false);
    return go;
}

T Add<T>(GameObject go, params object[] fields) where T : Component
{
    var c = go.AddComponent<T>();
    Fill(c, fields);
    return c;
}

T Asset<T>(string name, params object[] fields) where T : ScriptableObject
{
    var a = ScriptableObject.CreateInstance<T>();
    a.name = name;
    Fill(a, fields);
    return a;
}

void Fill(object target, object[] fields)
{
    // Fields alternate name and value: {"_speed", 3.5f} sets _speed to 3.5. An odd count makes the
    // last fields[i + 1] out of range.
    for (int i = 0; i < fields.Length; i += 2)
    {
        EngineHost.SetField(target, (string) fields[i], fields[i + 1]);
    }
}

TextMeshProUGUI Text(string name, GameObject parent) => Add<TextMeshProUGUI>(Go(name, parent));

// Each call makes a new 1x1 texture, so no two blank sprites share one.
Sprite Blank() => Sprite.Create(new Texture2D(1, 1, TextureFormat.ARGB32, false), new Rect(0, 0, 1, 1), Vector2.zero);

Sprite[] Blanks(int count) => Enumerable.Range(0, count).Select(i => Blank()).ToArray();

// Returns dir when it holds Program.sln and otherwise tries the parent; past the filesystem root,
// GetDirectoryName gives null, which ends the search with null.
static string FindRoot(string dir) =>
    dir == null || File.Exists(Path.Combine(dir, "Program.sln")) ? dir : FindRoot(Path.GetDirectoryName(dir));
