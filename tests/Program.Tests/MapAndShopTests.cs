/*
 * Exercises the map, shop and meta-progression UI against a persistent player profile: level
 * buttons with tooltips, map focus, buying and equipping items, set bonuses, notifications, the
 * map tutorial, counters, guides, sliding panels, the money cheat and difficulty objects. Tests
 * build objects through Scene with private fields given as name/value pairs, step frames or
 * seconds through Scene and EngineHost, and assert on UI state and profile counts. Shop tests
 * share the instance fields that BuildShop fills. The small helpers at the end create buttons,
 * items, slots, groups, indicators and guides in the shapes those components expect.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Common;
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Resources;
using Level;
using Level.Dialogs;
using Main;
using Map;
using Profile;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class MapAndShopTests
    {
        /// <summary>
        /// Shared by BuildShop, the other helpers and the tests; xUnit creates a new class instance
        /// for each test, so nothing carries over between tests.
        /// </summary>
        private MegaraPlayerProfile _profile;
        private ShopWindow _shop;
        private TextMeshProUGUI _title, _description, _setName, _price;
        private Button _buy;
        private GameObject _window, _buyText, _equipText;
        /// <summary>
        /// BuildShop hands these to the shop window while they are empty; the set-abilities test
        /// fills them afterwards.
        /// </summary>
        private readonly List<SetIndicator> _indicators = new List<SetIndicator>();
        private readonly List<SetIcon> _icons = new List<SetIcon>();

        [Fact]
        public void J10_LevelButtons_UnlockStarsAndTooltips()
        {
            // Level1 and Level2 are complete, Level2 with three stars; Level5 is not.
            _profile = Scene.WithManagers();
            _profile.GetLevelResult("Level1").Complete = true;
            var result = _profile.GetLevelResult("Level2");
            result.Complete = true;
            result.StarsCount = 3;
            var text = Tooltip(out var tooltip);
            var stars = Sprite();
            // Unlocked after Level1, so interactable and showing the three-star sprite from the
            // Level2 result.
            var level = MapButton<LevelButton>("_activeAfterLevel", "Level1", "_levelScene", "Level2", "_stars3Sprite", stars);
            // Unlocked only after Level5, which is still incomplete.
            var bonus = MapButton<LevelButton>("_activeAfterLevel", "Level5", "_levelScene", "BonusLevel2", "_bonusLevelNum", 2);
            Scene.Frames(1);

            Assert.True(level.Button.interactable);
            Assert.Same(stars, level.GetComponent<Image>().sprite);
            Assert.False(bonus.Button.interactable);
            // Pointer handlers work with null event data; hovering fills the shared tooltip and
            // shows its window.
            level.OnPointerEnter(null);
            Assert.Equal("Level 2", text.text);
            Assert.True(tooltip.activeSelf);
            bonus.OnPointerEnter(null);
            Assert.StartsWith("Bonus level 2 is locked.", text.text);
            // Completing Level5 and dispatching the unlock changes the bonus button's tooltip from
            // the locked text to its plain name.
            _profile.GetLevelResult("Level5").Complete = true;
            EventManager.Instance.DispatchEvent(new LevelUnlockEvent(LevelUnlockEventType.Unlocked, "Level5"));
            bonus.OnPointerEnter(null);
            Assert.Equal("Bonus level 2", text.text);
            // Leaving the button hides the tooltip window.
            bonus.OnPointerExit(null);
            Assert.False(tooltip.activeSelf);
        }

        [Fact]
        public void J11_BonusLevelButton_LockedWhileMetaResourceZero_Stars()
        {
            _profile = Scene.WithManagers();
            // One HiddenObject1 in the profile opens the first bonus level; HiddenObject2 stays at
            // zero.
            _profile.SavePersistentResourceCount("HiddenObject1", 1);
            var result = _profile.GetLevelResult("BonusLevel1");
            result.Complete = true;
            result.StarsCount = 2;
            var text = Tooltip(out _);
            var stars = Sprite();
            var open = MapButton<BonusLevelButton>("_levelScene", "BonusLevel1", "_metaResource", Scene.Asset<Resource>("HiddenObject1"), "_stars2Sprite", stars);
            var locked = MapButton<BonusLevelButton>("_levelScene", "BonusLevel2", "_metaResource", Scene.Asset<Resource>("HiddenObject2"));
            Scene.Frames(1);

            Assert.True(open.GetComponent<Button>().interactable);
            Assert.Same(stars, open.GetComponent<Image>().sprite);
            Assert.False(locked.GetComponent<Button>().interactable);
            // Interactable, with the two-star sprite from its completed result; the other button
            // stays locked.
            open.OnPointerEnter(null);
            Assert.Equal("Bonus level 1", text.text);
        }

        [Fact]
        public void J12_MapFocus_CentresOnSelectorThenOnFocusOn()
        {
            Scene.Fresh();
            var map = Rect(0);
            // A map 3920 units wide, with the selector at x = 500.
            map.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 3920);
            var go = Scene.Object("Scroll");
            var scroll = Scene.Add<ScrollRect>(go);
            var focus = Scene.Add<MapFocus>(go, "selector", Rect(500), "mapImage", map);
            // After two frames the scroll is expected to sit at 0.75 for these sizes.
            Scene.Frames(2);

            Assert.Equal(0.75f, scroll.normalizedPosition.x, 3);
            // Focusing on x = -1000 moves the scroll to its left end, 0; both checks compare to
            // three decimals.
            focus.FocusOn(Rect(-1000));
            Assert.Equal(0f, scroll.normalizedPosition.x, 3);
        }

        [Fact]
        public void J13_Shop_ShowsItemThenBuysAndEquips()
        {
            // 150 money and a 100-money helmet with the LuckyWork passive.
            BuildShop(150);
            var item = Item("Helmet_Work", Set.Work, EquipPart.Helmet, 100, "LuckyWork");
            var slot = Slot(item);
            Group(Icon(), slot);
            Scene.Frames(3);
            // Not yet bought, so the slot shows its price tag.
            Assert.True(Scene.Get<GameObject>(slot, "priceTag").activeSelf);

            // Clicking the slot opens the window with the item's title, passive description, set
            // name, price and window sprite; since 150 ≥ 100, the buy label shows and the button
            // is interactable.
            slot.GetComponent<Button>().onClick.Invoke();
            Assert.True(_window.activeSelf);
            Assert.Equal("Work helmet", _title.text);
            Assert.Equal("Sometimes finishes a job at once.", _description.text);
            Assert.Equal("Work set", _setName.text);
            Assert.Equal("100", _price.text);
            Assert.Same(item.SpriteForWindow, Scene.Get<Image>(_shop, "itemImage").sprite);
            Assert.True(_buyText.activeSelf && _buy.interactable);
            // Buying closes the window, takes 100 and leaves 50, marks the item bought, shows the
            // bought icon, hides the price tag, equips the helmet and shows the slot's selector.
            _buy.onClick.Invoke();

            Assert.False(_window.activeSelf);
            Assert.Equal(50f, _profile.GetPersistentResourceCount("Money"));
            Assert.True(item.IsBought);
            Assert.Same(item.BoughtIconSprite, Scene.Get<Image>(slot, "itemIcon").sprite);
            Assert.False(Scene.Get<GameObject>(slot, "priceTag").activeSelf);
            Assert.Equal("Helmet_Work", _profile.Equip[EquipPart.Helmet]);
            Assert.True(Scene.Get<GameObject>(slot, "selector").activeSelf);
            // Once bought, the item offers Equip instead of Buy.
            slot.GetComponent<Button>().onClick.Invoke();
            Assert.True(_equipText.activeSelf);
            Assert.False(_buyText.activeSelf);

            // After a scene switch, a newly read profile still holds 50 money and the equipped
            // helmet.
            Scene.SwitchScene();
            Assert.Equal((50f, "Helmet_Work"), (Scene.Profile().GetPersistentResourceCount("Money"), Scene.Profile().Equip[EquipPart.Helmet]));
        }

        [Fact]
        public void J13_ItemWithoutPassive_EmptyDescription()
        {
            BuildShop(0);
            var slot = Slot(Item("PlainHelmet", Set.Empty, EquipPart.Helmet, 100));
            // The stale text shows that the window writes an empty description when the item has
            // no passive.
            _description.text = "stale";
            Scene.Frames(1);

            slot.GetComponent<Button>().onClick.Invoke();

            Assert.Equal("", _description.text);
            // 0 money against a price of 100 leaves the button disabled.
            Assert.False(_buy.interactable);
        }

        [Fact]
        public void J14_Equipment_SavedChoiceRestored_OneSelectedPerPart()
        {
            BuildShop(0);
            var work = Item("Helmet_Work", Set.Work, EquipPart.Helmet, 100, "LuckyWork");
            var speed = Item("Helmet_Speed", Set.Speed, EquipPart.Helmet, 100);
            // Both helmets are already bought (count 1), and the work helmet is equipped.
            _profile.SavePersistentResourceCount("Helmet_Work", 1);
            _profile.SavePersistentResourceCount("Helmet_Speed", 1);
            _profile.Equip[EquipPart.Helmet] = "Helmet_Work";
            var a = Slot(work);
            var b = Slot(speed);
            var group = Group(Icon(), a, b);
            var workDoll = Scene.Make<EquipView>("item", work).gameObject;
            var speedDoll = Scene.Make<EquipView>("item", speed).gameObject;
            Scene.Frames(3);

            // On start the group shows the equipped item with its second big-button sprite, and
            // the profile holds the item's set and passive: Work 1, LuckyWork 1.
            Assert.Same(work, group.CurrentEquipItem);
            Assert.Same(work.BigButtonSprites[1], Scene.Get<Image>(group, "icon").sprite);
            Assert.Equal(1f, _profile.GetPersistentResourceCount("Work"));
            Assert.Equal(1f, _profile.GetPersistentResourceCount("LuckyWork"));
            Assert.True(workDoll.activeSelf);
            Assert.False(speedDoll.activeSelf);
            // With 0 money the button still works here, equipping the already bought speed helmet.
            b.GetComponent<Button>().onClick.Invoke();
            _buy.onClick.Invoke();

            // One selector per part: the old one clears, Work and LuckyWork drop to 0, Speed
            // becomes 1, and the doll views swap.
            Assert.Same(speed, group.CurrentEquipItem);
            Assert.False(Scene.Get<GameObject>(a, "selector").activeSelf);
            Assert.True(Scene.Get<GameObject>(b, "selector").activeSelf);
            Assert.Equal(0f, _profile.GetPersistentResourceCount("Work"));
            Assert.Equal(0f, _profile.GetPersistentResourceCount("LuckyWork"));
            Assert.Equal(1f, _profile.GetPersistentResourceCount("Speed"));
            Assert.Equal("Helmet_Speed", _profile.Equip[EquipPart.Helmet]);
            Assert.False(workDoll.activeSelf);
            Assert.True(speedDoll.activeSelf);
        }

        [Fact]
        public void J15_SetAbilities_ThreeWorkPiecesUnlockTheirBonus_ShopMarksSet()
        {
            BuildShop(0);
            var three = Scene.Asset<Bonus>("Shield");
            var four = Scene.Asset<Bonus>("RunSpeed");
            // Three Work pieces unlock Shield, and four unlock RunSpeed.
            var table = Scene.Asset<EquipTable>("Table", "equipSets", new List<EquipSet>
            {
                new EquipSet { Set = Set.Work, ThreeItems = three, FourItems = four, FiveItems = Scene.Asset<Bonus>("antigone") }
            });
            _indicators.Add(Indicator(table, 3));
            _indicators.Add(Indicator(table, 4));
            var slots = new List<EquipButton>();
            // Equips a Work item in each of three parts, each in its own group with a tracked set
            // icon.
            foreach (var part in new[] { EquipPart.Helmet, EquipPart.Body, EquipPart.Legs })
            {
                _profile.Equip[part] = "Work" + part;
                slots.Add(Slot(Item("Work" + part, Set.Work, part, 100)));
                _icons.Add(Icon());
                Group(_icons.Last(), slots.Last());
            }
            // A tracked icon on an empty group, expected to stay disabled, and one more untracked
            // group.
            _icons.Add(Icon());
            Group(_icons.Last());
            Group(Icon());
            var abilities = new[] { three, four }.Select(bonus => Scene.Make<MetaAbility>("bonus", bonus,
                "titleText", Scene.Make<TextMeshProUGUI>(), "descriptionText", Scene.Make<TextMeshProUGUI>())).ToList();
            Scene.Make<MetaAbilityController>("equipTable", table, "metaAbilities", abilities, "equipGroups", new List<EquipButtonGroup>());
            Scene.Frames(3);

            // With three Work pieces, the three-piece ability shows its bonus title and
            // description, and the four-piece one stays hidden.
            Assert.True(abilities[0].gameObject.activeSelf);
            Assert.Equal("Shield", Scene.Get<TextMeshProUGUI>(abilities[0], "titleText").text);
            Assert.Equal("Protects the workers for a while.", Scene.Get<TextMeshProUGUI>(abilities[0], "descriptionText").text);
            Assert.False(abilities[1].gameObject.activeSelf);
            // Opening a slot updates the set indicators: the three-piece check is on, the
            // four-piece one is off, and each names its bonus.
            slots[0].GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new[] { true, false }, _indicators.Select(i => Scene.Get<GameObject>(i, "checkMark").activeSelf));
            Assert.Equal(new[] { "Shield", "Swift feet" }, _indicators.Select(i => Scene.Get<TextMeshProUGUI>(i, "bonusDescriptionText").text));
            // The icons of the three equipped Work parts show the enabled sprite; the empty
            // group's icon does not.
            Assert.Equal(new[] { true, true, true, false }, _icons.Select(i =>
                Scene.Get<Image>(i, "_icon").sprite == Scene.Get<Sprite>(i, "_enabledSprite")));
        }

        [Fact]
        public void J16_MetaNotification_ShownWhenUnboughtItemAffordable()
        {
            _profile = Scene.WithManagers();
            _profile.SavePersistentResourceCount("Money", 120);
            _profile.SavePersistentResourceCount("Cheap", 1);
            // Owned items are skipped; 120 money affords Fair at 120 but not Dear at 121, so only
            // the first notification shows.
            var bought = Item("Cheap", Set.Work, EquipPart.Helmet, 50);
            var shown = Scene.Make<MetaNotification>("equipItems", new List<EquipItem> { bought, Item("Fair", Set.Work, EquipPart.Body, 120) });
            var hidden = Scene.Make<MetaNotification>("equipItems", new List<EquipItem> { bought, Item("Dear", Set.Work, EquipPart.Legs, 121) });
            Scene.Frames(1);

            Assert.True(shown.gameObject.activeSelf);
            Assert.False(hidden.gameObject.activeSelf);
        }

        [Fact]
        public void J17_MapTutorial_LocksMapAndStepsThroughArrows()
        {
            _profile = Scene.WithManagers();
            // The tutorial flag, and exactly the 100 money the first item costs.
            _profile.SavePersistentResourceCount("tutorial", 1);
            _profile.SavePersistentResourceCount("Money", 100);
            var first = Item("First", Set.Work, EquipPart.Helmet, 100);
            var scroll = Scene.Make<ScrollRect>();
            var map = Scene.Make<Map.Map>("_scrollRect", scroll);
            var levelButton = Scene.Add<Button>(Scene.Object("Level", map.gameObject));
            var dialog = Scene.Object("Dialog");
            var arrow = Scene.Make<MetaTutorialArrowOnMap>("firstItem", first, "dialog", dialog);
            var panel = Scene.Object("Panel");
            panel.SetActive(false);
            Scene.Make<DialogsUI>("_panel", panel);
            var arrows = new[] { Scene.Object("Arrow1"), Scene.Object("Arrow2") };
            var regular = Scene.Object("Regular");
            var tutorial = Scene.Object("Tutorial");
            var buy = Scene.Make<Button>();
            var next = Scene.Make<Image>();
            var steps = Scene.Make<TutorialInMeta>("arrows", arrows, "buyButton", buy, "nextDialogButton", next,
                "regularCanvas", regular, "tutorialCanvas", tutorial, "firstItem", first);

            // Even before any frame, the arrow and dialog show, the map scroll and level button
            // are locked, and the tutorial canvas replaces the regular one.
            Assert.True(arrow.gameObject.activeSelf && dialog.activeSelf);
            Assert.False(scroll.enabled || levelButton.interactable);
            Assert.False(regular.activeSelf);
            Assert.True(tutorial.activeSelf);
            // After three frames the dialog panel and the first arrow are up.
            Scene.Frames(3);
            Assert.True(panel.activeSelf && arrows[0].activeSelf);
            // Step 1 is sent twice; after that, the panel and first arrow are gone and the second
            // arrow shows.
            steps.NextStep(1);
            steps.NextStep(1);
            Assert.False(panel.activeSelf || arrows[0].activeSelf);
            Assert.True(arrows[1].activeSelf);
            // By step 4 buying is allowed and the next-dialog image no longer takes clicks; step 5
            // restores the regular canvas.
            steps.NextStep(2);
            steps.NextStep(3);
            steps.NextStep(4);
            Assert.True(buy.interactable);
            Assert.False(next.raycastTarget);
            steps.NextStep(5);
            Assert.True(regular.activeSelf);
            Assert.False(tutorial.activeSelf);
        }

        [Fact]
        public void J18_Indicators_ShowProfileCounts()
        {
            _profile = Scene.WithManagers();
            _profile.SavePersistentResourceCount("Money", 150);
            _profile.SavePersistentResourceCount("HiddenObject1", 1);
            _profile.SavePersistentResourceCount("HiddenObject4", 1);
            // One indicator tracks a single resource; the other totals the HiddenObject resources,
            // 1 + 1 = 2.
            var money = Indicator("_resource", Scene.Asset<Resource>("Money"));
            var found = Indicator("_resourceName", "HiddenObject");
            var counter = Scene.Make<TextMeshProUGUI>();
            Scene.Make<HiddenObjectCounter>("counter", counter);
            var shown = HiddenIcon(true, "HiddenObject1");
            var notFound = HiddenIcon(true, "HiddenObject2");
            var locked = HiddenIcon(false, "HiddenObject4");
            Scene.Frames(1);

            Assert.Equal("150", money.text);
            Assert.Equal("2", found.text);
            // The counter shows the found count out of 40.
            Assert.Equal("2/40", counter.text);
            // An icon shows only when its button is interactable and its object is found;
            // HiddenObject4 is found, but its button is locked.
            Assert.True(shown.activeSelf);
            Assert.False(notFound.activeSelf || locked.activeSelf);
        }

        [Fact]
        public void J19_GuidesList_LabelsTogglesAndOpensSelectedGuide()
        {
            Scene.WithManagers();
            // Two toggles matched to guides in list order: level 3, then bonus level 1 with two
            // hints.
            var list = Guides(2, Guide(3, false, GuideString.UseTorches), Guide(1, true, GuideString.CollectResources, GuideString.FixBridge));
            var toggles = list.GetComponentsInChildren<Toggle>();
            var walkthrough = Scene.Get<Walkthrough>(list, "walkthrough");

            Assert.Equal("Level 3", toggles[0].GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Equal("Bonus level 1", toggles[1].GetComponentInChildren<TextMeshProUGUI>().text);
            // Selecting the second toggle opens its guide: the title, and the hints joined by a
            // newline.
            toggles[1].isOn = true;
            list.ShowSelectedGuide();
            Assert.Equal("Bonus level 1", Scene.Get<TextMeshProUGUI>(walkthrough, "_title").text);
            Assert.Equal("Collect resources.\nRepair the bridge.", Scene.Get<TextMeshProUGUI>(walkthrough, "_text").text);
            Assert.True(Scene.Get<GameObject>(walkthrough, "_window").activeSelf);
        }

        [Fact]
        public void J19_MoreTogglesThanGuides_LogsError()
        {
            Scene.WithManagers();
            // Two toggles but one guide: the first is labelled, and the missing second is logged
            // without throwing.
            var list = Guides(2, Guide(3, false));

            Assert.Equal("Level 3", list.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Contains("Error: Guide #1 is null", EngineHost.Logs);
        }

        [Fact]
        public void J20_UIMove_OnePanelOpenAtATime_HideAllClosesIt()
        {
            Scene.Fresh();
            var a = Panel();
            var b = Panel();
            Scene.Frames(1);

            // With speed 20, 0.6 s brings a panel to its end x of 200.
            a.Forward();
            EngineHost.Run(0.6f);
            Assert.Equal(200f, a.GetComponent<RectTransform>().anchoredPosition.x, 3);
            // Opening b sends a back to 0, so only one panel is out at a time.
            b.Forward();
            EngineHost.Run(0.6f);
            Assert.Equal(0f, a.GetComponent<RectTransform>().anchoredPosition.x, 3);
            Assert.Equal(200f, b.GetComponent<RectTransform>().anchoredPosition.x, 3);
            // HideAll called on a also closes b.
            a.HideAll();
            EngineHost.Run(0.6f);
            Assert.Equal(0f, b.GetComponent<RectTransform>().anchoredPosition.x, 3);
        }

        [Fact]
        public void J21_MoneyCheat_AddsHundredOnlyWithCheatsOn()
        {
            // Cheats.Enabled is static; the finally block turns it off again even when an assert
            // fails.
            try
            {
                _profile = Scene.WithManagers();
                var money = Scene.Asset<Resource>("Money", "_persistent", true);
                var shown = Indicator("_resource", money);
                Scene.Make<MoneyCheat>("moneyResource", money);
                Scene.Frames(1);
                // With cheats off, neither the P key nor the GUI button adds money.
                EngineHost.PressKey(KeyCode.P);
                EngineHost.ClickGUI("Add money");
                Scene.Frames(1);
                Assert.Equal(0f, _profile.GetPersistentResourceCount("Money"));

                // A second cheat is made after cheats are enabled; money reads 100 after the P key
                // alone and 200 after the button, in both profile and indicator.
                Cheats.Enabled = true;
                Scene.Make<MoneyCheat>("moneyResource", money);
                Scene.Frames(1);
                EngineHost.PressKey(KeyCode.P);
                Scene.Frames(1);
                Assert.Equal("100", shown.text);
                EngineHost.ClickGUI("Add money");
                Scene.Frames(1);
                Assert.Equal(200f, _profile.GetPersistentResourceCount("Money"));
                Assert.Equal("200", shown.text);
            }
            finally
            {
                Cheats.Enabled = false;
            }
        }

        [Fact]
        public void J22_ButtonBuyBonus_ClickStoresPurchase()
        {
            Scene.Fresh();
            var button = Scene.Make<Button>();
            Scene.Add<ButtonBuyBonus>(button.gameObject, "bonus", Scene.Asset<Bonus>("Shield"));

            // The click stores 1 in PlayerPrefs under the bonus name.
            button.onClick.Invoke();

            Assert.Equal(1, EngineHost.PlayerPrefs["Shield"]);
        }

        [Fact]
        public void J23_HardModeObject_ShownByGameMode()
        {
            // In hard mode the hard object shows and the easy one hides; isRevert inverts the easy
            // check, so that object shows.
            Scene.WithManagers().GameMode = (int) HardModeObject.Difficulty.Hard;
            var hard = Scene.Make<HardModeObject>("difficulty", HardModeObject.Difficulty.Hard);
            var easy = Scene.Make<HardModeObject>("difficulty", HardModeObject.Difficulty.Easy);
            var notEasy = Scene.Make<HardModeObject>("difficulty", HardModeObject.Difficulty.Easy, "isRevert", true);
            Scene.Frames(1);

            Assert.True(hard.gameObject.activeSelf && notEasy.gameObject.activeSelf);
            Assert.False(easy.gameObject.activeSelf);
        }

        /// <summary>
        /// A 1-by-1 sprite with no texture; each call returns a distinct object for Assert.Same.
        /// </summary>
        private static Sprite Sprite() => UnityEngine.Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);

        private static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => Sprite()).ToArray();

        /// <summary>
        /// Returns the tooltip's text and, as the out parameter, the window it toggles.
        /// </summary>
        private static TextMeshProUGUI Tooltip(out GameObject window)
        {
            window = Scene.Object("TooltipWindow");
            var text = Scene.Make<TextMeshProUGUI>();
            Scene.Make<Tooltip>("_window", window, "_text", text);
            return text;
        }

        /// <summary>
        /// Image and Button are added before T, so the button component and the tests find both on
        /// the same object.
        /// </summary>
        private static T MapButton<T>(params object[] fields) where T : Component
        {
            var go = Scene.Object(typeof(T).Name);
            Scene.Add<Image>(go);
            Scene.Add<Button>(go);
            return Scene.Add<T>(go, fields);
        }

        private static RectTransform Rect(float x)
        {
            var rect = Scene.Object("Rect").AddComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(x, 0);
            return rect;
        }

        /// <summary>
        /// Sets the shared profile and UI fields and builds a shop window wired to them; the
        /// indicator and icon lists go in as they stand.
        /// </summary>
        private void BuildShop(int money)
        {
            _profile = Scene.WithManagers();
            _profile.SavePersistentResourceCount("Money", money);
            _window = Scene.Object("ShopWindow");
            _buyText = Scene.Object("BuyText");
            _equipText = Scene.Object("EquipText");
            _title = Scene.Make<TextMeshProUGUI>();
            _description = Scene.Make<TextMeshProUGUI>();
            _setName = Scene.Make<TextMeshProUGUI>();
            _price = Scene.Make<TextMeshProUGUI>();
            _buy = Scene.Add<Button>(Scene.Make<Image>().gameObject);
            _shop = Scene.Make<ShopWindow>("moneyResource", Scene.Asset<Resource>("Money", "_persistent", true),
                "title", _title, "description", _description, "setName", _setName, "price", _price,
                "itemImage", Scene.Make<Image>(), "button", _buy, "window", _window, "buyText", _buyText, "equipText", _equipText,
                "buyButtonSprites", Sprites(4), "selectButtonSprites", Sprites(3), "setIndicators", _indicators, "setIcons", _icons);
        }

        /// <summary>
        /// Without a passive name, PassiveAbility stays null, which gives an empty description in
        /// the window.
        /// </summary>
        private static EquipItem Item(string name, Set set, EquipPart part, int price, string passive = null) =>
            Scene.Asset<EquipItem>(name, "Price", price, "Set", set, "Part", part,
                "PassiveAbility", passive == null ? null : Scene.Asset<Resource>(passive), "BoughtIconSprite", Sprite(),
                "LockedIconSprite", Sprite(), "SpriteForWindow", Sprite(), "BigButtonSprites", Sprites(3));

        /// <summary>
        /// A slot for one item, with the selector, icon, price text and price tag that the tests
        /// inspect.
        /// </summary>
        private static EquipButton Slot(EquipItem item)
        {
            var go = Scene.Object(item.name);
            Scene.Add<Button>(go);
            return Scene.Add<EquipButton>(go, "equipItem", item, "selector", Scene.Object("Selector"),
                "itemIcon", Scene.Make<Image>(), "priceText", Scene.Make<TextMeshProUGUI>(), "priceTag", Scene.Object("PriceTag"));
        }

        /// <summary>
        /// A group of slots with its own clickable icon; the set icon may also sit in the tests'
        /// icon list.
        /// </summary>
        private static EquipButtonGroup Group(SetIcon setIcon, params EquipButton[] slots)
        {
            var icon = Scene.Make<Image>();
            Scene.Add<Button>(icon.gameObject);
            return Scene.Make<EquipButtonGroup>("icon", icon, "setIcon", setIcon, "equipBtns", slots.ToList());
        }

        private static SetIcon Icon() =>
            Scene.Make<SetIcon>("_enabledSprite", Sprite(), "_disabledSprite", Sprite(), "_icon", Scene.Make<Image>());

        private static SetIndicator Indicator(EquipTable table, int needCount) =>
            Scene.Make<SetIndicator>("equipTable", table, "needCount", needCount,
                "bonusDescriptionText", Scene.Make<TextMeshProUGUI>(), "checkMark", Scene.Object("CheckMark"));

        /// <summary>
        /// The field is either _resource with a Resource or _resourceName with a name string.
        /// </summary>
        private static TextMeshProUGUI Indicator(string field, object value)
        {
            var text = Scene.Make<TextMeshProUGUI>();
            Scene.Add<PersistentResourceIndicator>(text.gameObject, field, value);
            return text;
        }

        /// <summary>
        /// The icon is a child of a Button that is interactable only when open is true.
        /// </summary>
        private static GameObject HiddenIcon(bool open, string resource)
        {
            var button = Scene.Make<Button>("_interactable", open);
            return Scene.Add<HiddenObjectIcon>(Scene.Object("Icon", button.gameObject), "objectResource", Scene.Asset<Resource>(resource)).gameObject;
        }

        /// <summary>
        /// A guide with a single page whose strings are the given hints.
        /// </summary>
        private static Guide Guide(int number, bool bonus, params GuideString[] hints)
        {
            var page = new Guide.Page();
            Scene.Set(page, "_strings", hints.ToList());
            return Scene.Asset<Guide>("Guide", "_lvlNumber", number, "_isBonusLvl", bonus, "_pages", new List<Guide.Page> { page });
        }

        /// <summary>
        /// Adds toggleCount toggles, each with a text label, under the list, then runs a frame so
        /// the list can label them before it is returned.
        /// </summary>
        private static GuidesList Guides(int toggleCount, params Guide[] guides)
        {
            Scene.Make<BlackRect>();
            var walkthrough = Scene.Make<Walkthrough>("_guides", guides.ToList(), "_title", Scene.Make<TextMeshProUGUI>(),
                "_text", Scene.Make<TextMeshProUGUI>(), "_window", Scene.Object("WalkthroughWindow"));
            var list = Scene.Make<GuidesList>("walkthrough", walkthrough);
            for (int i = 0; i < toggleCount; i++)
            {
                var toggle = Scene.Add<Toggle>(Scene.Object("Toggle", list.gameObject));
                Scene.Add<TextMeshProUGUI>(Scene.Object("Label", toggle.gameObject));
            }
            Scene.Frames(1);
            return list;
        }

        /// <summary>
        /// A panel that moves toward x = 200 at speed 20.
        /// </summary>
        private static UIMove Panel()
        {
            var go = Scene.Object("Panel");
            go.AddComponent<RectTransform>();
            return Scene.Add<UIMove>(go, "endPos", new Vector2(200, 0), "speed", 20f);
        }
    }
}
