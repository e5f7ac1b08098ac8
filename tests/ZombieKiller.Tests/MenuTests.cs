/*
 * Checks the menu system and the screens built on it. Two helpers mirror the scene setup, and both
 * must run before the manager's Init: AddMenu parents a menu under its manager and writes its id,
 * and the priority for popups, through reflection; Register fills the manager's menu and popup
 * lists and leaves its prefab lists empty. The tests cover the manager's open and close
 * transitions on unscaled time, the popup queue, the reusable confirm dialog, the in-game pause
 * and options flow, the multiplayer placeholder and the start label. They also cover the number
 * animation helpers, HUD messages, the rate-us counter and the back key across the built main menu
 * scene.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static ZombieKiller.Tests.PlayerBuilders;

namespace ZombieKiller.Tests
{
    public class MenuTests : WorldTest
    {
        // A menu as the scene holds it: a child of the menu manager with its id set in the inspector.
        internal static T AddMenu<T>(Component manager, string name, EGameMenuId id, int priority = 0) where T : CMenuBase
        {
            var go = new GameObject(name);
            go.transform.SetParent(manager.transform, false);
            T menu = go.AddComponent<T>();
            Set(menu, "id", id);
            if (menu is CMenuPopup) Set(menu, "priority", priority);
            return menu;
        }

        /// <summary>
        /// Writes the four lists the manager reads in Init; with empty prefab lists only the given
        /// instances are used.
        /// </summary>
        internal static void Register(CMenuManager manager, CMenuBase[] menus, CMenuPopup[] popups)
        {
            Set(manager, "menus", menus);
            Set(manager, "menusPrefabs", new CMenuBase[0]);
            Set(manager, "popups", popups);
            Set(manager, "popupPrefabs", new CMenuPopup[0]);
        }

        [Fact]
        public void Menu_stack_opens_closes_queues_popups_and_refuses_during_transitions()
        {
            var manager = new GameObject("MenuManager").AddComponent<CMenuManagerZK>();
            var main = AddMenu<CMenuBaseZK>(manager, "MainMenu_BaseMenu", EGameMenuId.MainMenu_BaseMenu);
            var guns = AddMenu<CMenuBaseZK>(manager, "MainMenu_GunSelect", EGameMenuId.MainMenu_GunSelect);
            var rate = AddMenu<CMenuPopupZK>(manager, "RateUs", EGameMenuId.RateUs, 1);
            var promo = AddMenu<CMenuPopupZK>(manager, "Promo", EGameMenuId.Promo, 5);
            var reward = AddMenu<CMenuPopupZK>(manager, "Reward", EGameMenuId.MainMenu_Reward, 1);
            Set(main, "overrideController", new AnimatorOverrideController()); // "Open"/"Close" states of 1 s, unscaled
            foreach (CMenuBase m in new CMenuBase[] { guns, rate, promo, reward }) Set(m, "overrideController", new AnimatorOverrideController());
            Register(manager, new CMenuBase[] { main, guns }, new CMenuPopup[] { rate, promo, reward });
            var log = new List<string>();
            manager.OnAllMenusClosed += () => log.Add("all closed");
            // Init leaves the registered menus inactive, so nothing shows until a menu is opened.
            manager.Init();
            Assert.False(main.gameObject.activeSelf);
            // Only the open and close callbacks are set for the gun select; the middle slot is
            // left null.
            manager.SetMenuCallbacks((int)EGameMenuId.MainMenu_GunSelect, () => log.Add("guns open"), null, () => log.Add("guns close"));

            Assert.Same(main, manager.OpenMenu(EMainMenuType.MainMenu));
            // Time is frozen, yet the open still finishes within the next thirteen steps, so menu
            // animations run on unscaled time.
            Time.timeScale = 0f;
            Step(3);
            Assert.Equal(CMenuBase.EMenuState.Opening, main.MenuState);
            Step(10);
            Assert.Equal(CMenuBase.EMenuState.Opened, main.MenuState);
            Assert.True(main.gameObject.activeSelf);
            Assert.True(manager.IsMenuWithIdOpened(EGameMenuId.MainMenu_BaseMenu));

            manager.OpenMenu(EMainMenuType.GunSelect); // closes the current menu first
            Step(3);
            Assert.Equal(CMenuBase.EMenuState.Closing, main.MenuState);
            Assert.Null(manager.OpenMenu(EMainMenuType.MainMenu)); // refused during the transition
            manager.CloseCurrentMenu(); // ignored too
            // Once the close finishes, the gun select opens and its open callback fires once; the
            // refused calls left nothing in the log.
            Step(22);
            Assert.Equal(CMenuBase.EMenuState.Closed, main.MenuState);
            Assert.False(main.gameObject.activeSelf);
            Assert.Same(guns, manager.GetActualMenu());
            Assert.Equal(new[] { "guns open" }, log);

            // Closing the last open menu fires its close callback first and then OnAllMenusClosed.
            manager.CloseCurrentMenu();
            Step(12);
            Assert.Equal(new[] { "guns open", "guns close", "all closed" }, log);
            Assert.Null(manager.GetActualMenu());
            Assert.Null(manager.CloseMenu(99)); // unknown id

            // Popups: one at a time, the waiting ones by priority.
            manager.OpenPopup((int)EGameMenuId.RateUs);
            Assert.Null(manager.OpenPopup((int)EGameMenuId.RateUs)); // already shown
            manager.OpenPopup((int)EGameMenuId.MainMenu_Reward);
            // Promo, with priority 5, is queued after Reward, with priority 1, yet is shown next,
            // so waiting popups are taken by highest priority rather than arrival order.
            manager.OpenPopup((int)EGameMenuId.Promo);
            Step(2);
            Assert.Same(rate, manager.GetActualPopUp());
            manager.CloseCurrentPopup();
            // Closing a popup deactivates it and brings up the next waiting one.
            Step(12);
            Assert.Same(promo, manager.GetActualPopUp());
            Assert.True(promo.gameObject.activeSelf);
            Assert.False(rate.gameObject.activeSelf);
            manager.CloseCurrentPopup();
            Step(12);
            Assert.Same(reward, manager.GetActualPopUp());
            manager.CloseCurrentPopup();
            Step(12);
            // After the third close the queue is empty and no popup is active.
            Assert.False(manager.IsPopupsActive);

            // Close all.
            manager.OpenMenu(EMainMenuType.MainMenu, true, false);
            Step(1);
            manager.OpenMenu(EMainMenuType.GunSelect, false, false);
            Step(1);
            Assert.Equal(2, Get<List<CMenuBase>>(manager, "openedMenus").Count);
            // CloseAll closes every opened menu; forty frames cover both closing animations, after
            // which the manager reports inactive and both objects are off.
            manager.CloseAll();
            Step(40);
            Assert.False(manager.IsActive);
            Assert.False(main.gameObject.activeSelf || guns.gameObject.activeSelf);
            AssertNoExceptions();
        }

        /// <summary>
        /// Gives the dialog the four button objects and the content text it reads. Each is a child
        /// of the dialog, so GetComponentInChildren finds the text.
        /// </summary>
        private static CMenuConfirmDialogZK AddDialog(CMenuManager manager)
        {
            var dialog = AddMenu<CMenuConfirmDialogZK>(manager, "StandardPopup", EGameMenuId.StandardPopup);
            foreach (string field in new[] { "okButton", "noButton", "closeButton", "confirmButton" })
            {
                var b = new GameObject(field, typeof(RectTransform));
                b.transform.SetParent(dialog.transform, false);
                b.AddComponent<Button>();
                Set(dialog, field, b);
            }
            var text = new GameObject("content").AddComponent<Text>();
            text.transform.SetParent(dialog.transform, false);
            Set(dialog, "content", text);
            return dialog;
        }

        [Fact]
        public void Confirm_dialog_runs_the_chosen_action_and_a_reused_dialog_not_the_previous_one()
        {
            var manager = new GameObject("MenuManager").AddComponent<CMenuManagerZK>();
            var dialog = AddDialog(manager);
            Register(manager, new CMenuBase[] { dialog }, new CMenuPopup[0]);
            manager.Init();
            var log = new List<string>();

            // A confirm dialog shows OK and hides Close. Clicking OK runs only the OK action and
            // closes the dialog.
            dialog.InitAsConfirm("Reset?", () => log.Add("ok"), () => log.Add("no"));
            manager.OpenMenu((int)EGameMenuId.StandardPopup);
            Step(3);
            Assert.Equal("Reset?", dialog.GetComponentInChildren<Text>().text);
            Assert.True(Get<GameObject>(dialog, "okButton").activeSelf);
            Assert.False(Get<GameObject>(dialog, "closeButton").activeSelf);
            Get<GameObject>(dialog, "okButton").GetComponent<Button>().onClick.Invoke();
            Step(3);
            Assert.Equal(new[] { "ok" }, log);
            Assert.Equal(CMenuBase.EMenuState.Closed, dialog.MenuState);

            // Reusing the same dialog as info swaps the visible button to Close. The back key then
            // closes it and runs the info action only, not the earlier OK action.
            dialog.InitAsInfo("Next update soon", () => log.Add("info closed"));
            manager.OpenMenu((int)EGameMenuId.StandardPopup);
            Step(3);
            Assert.False(Get<GameObject>(dialog, "okButton").activeSelf);
            Assert.True(Get<GameObject>(dialog, "closeButton").activeSelf);
            manager.CloseCurrentMenu(); // back key
            Step(3);
            Assert.Equal(new[] { "ok", "info closed" }, log);

            // A third use runs only its own No action; no action from an earlier use runs again.
            dialog.InitAsConfirm("Again?", () => log.Add("ok2"), () => log.Add("no2"));
            manager.OpenMenu((int)EGameMenuId.StandardPopup);
            Step(3);
            Get<GameObject>(dialog, "noButton").GetComponent<Button>().onClick.Invoke();
            Step(3);
            Assert.Equal(new[] { "ok", "info closed", "no2" }, log);

            dialog.InitAsConfirm("Back?", () => log.Add("ok3"), () => log.Add("no3"));
            manager.OpenMenu((int)EGameMenuId.StandardPopup);
            Step(3);
            manager.CloseCurrentMenu(); // back key on a confirm dialog: the No action
            Step(3);
            Assert.Equal(new[] { "ok", "info closed", "no2", "no3" }, log);
            AssertNoExceptions();
        }

        [Fact]
        public void Pause_menu_pauses_resumes_opens_options_and_hides_quit_in_the_first_tutorial()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            var root = new GameObject("Game");
            // The root stays inactive until every reference is assigned, so the controller does
            // not start without its menu manager, player and map.
            root.SetActive(false);
            var game = root.AddComponent<CGameController>();
            var manager = new GameObject("Canvas").AddComponent<CMainGameMenuManager>();
            var playerObject = new GameObject("Player"); // only its fields are read here
            playerObject.SetActive(false);
            var player = playerObject.AddComponent<CPlayerController>();
            player.weaponController = player.gameObject.AddComponent<CFPSWeaponController>();
            var touch = player.gameObject.AddComponent<CFPSTouchController>();
            touch.enabled = false;
            // The player's image effects are assigned because applying the options toggles them;
            // bloom is the one checked below.
            var bloom = player.gameObject.AddComponent<BloomOptimized>();
            Set(player, "bloom", bloom);
            Set(player, "colorCorection", player.gameObject.AddComponent<ColorCorrectionCurves>());
            Set(player, "vignette", player.gameObject.AddComponent<VignetteAndChromaticAberration>());
            var map = new GameObject("Map");
            map.SetActive(false);
            game.mapController = map.AddComponent<CMapController>();
            game.menuManager = manager;
            game.playerController = player;
            game.fpsTouchController = touch;
            root.SetActive(true);

            // The pause menu starts inactive and carries CUIPausaMenu, whose quit button the
            // tutorial hides.
            var pause = AddMenu<CMenuBaseZK>(manager, "InGame_PauseMenu", EGameMenuId.InGame_PauseMenu);
            pause.gameObject.SetActive(false);
            var pauseButtons = pause.gameObject.AddComponent<CUIPausaMenu>();
            var quit = new GameObject("quit").AddComponent<Button>();
            quit.transform.SetParent(pause.transform, false);
            Set(pauseButtons, "quitButton", quit);
            CUIOptions options = OptionsTests.BuildOptions(manager, out _, out _);
            Register(manager, new CMenuBase[] { pause, options }, new CMenuPopup[0]);
            manager.Init();
            var hud = new GameObject("HUD").AddComponent<CUIMainGame>();

            // The HUD's pause button pauses the game and opens the pause menu, with quit visible
            // in normal play.
            hud.button_Pausa();
            Step(2);
            Assert.True(game.isGamePaused);
            Assert.True(pause.gameObject.activeSelf);
            Assert.True(quit.gameObject.activeSelf);

            pauseButtons.button_Options();
            Step(2);
            Assert.Equal(CMenuBase.EMenuState.Opened, options.MenuState);
            // Opened from the in-game pause, the options hide the reset-game button.
            Assert.False(Get<GameObject>(options, "resetGameButton").activeSelf);
            zk.settings.Quality = 2;
            // Calls the private slider handler with 80, the value the touch look's sensitivity is
            // derived from.
            Call(options, "slider_SensitivityMove", 80f);
            manager.OnSetKeyEscape(); // back closes the options, applying them; the pause menu stays
            Step(2);
            Assert.Same(pause, manager.GetActualMenu());
            // Quality 2, applied when the options close, turns bloom on.
            Assert.True(bloom.enabled);
            // Horizontal sensitivity is 80 times the screen width over 1000, divided by dpi over
            // 100. For example, 1920 wide at 96 dpi gives 80 × 1.92 / 0.96 = 160. The vertical
            // value uses the height the same way.
            Assert.Equal(80f * Screen.width / 1000f / (Screen.dpi / 100f), touch.m_MouseLook.XSensitivity, 3); // the touch look's sensitivity
            Assert.Equal(80f * Screen.height / 1000f / (Screen.dpi / 100f), touch.m_MouseLook.YSensitivity, 3);

            // Resume unpauses the game and hides the pause menu.
            pauseButtons.button_ResumeGame();
            Step(2);
            Assert.False(game.isGamePaused);
            Assert.False(pause.gameObject.activeSelf);

            // In the first church tutorial the back key still pauses the game, but the quit button
            // is hidden.
            zk.gameModeType = EGameModeType.FirstChurchTutorial;
            manager.OnSetKeyEscape(); // back in the game pauses it
            Step(2);
            Assert.True(game.isGamePaused);
            Assert.False(quit.gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Menu_multiplayer_placeholder_and_start_button_label()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            var manager = new GameObject("MenuManager").AddComponent<CMenuManagerZK>();
            var multiplayer = AddMenu<CMultiplayerMenu>(manager, "Multiplayer", EGameMenuId.MainMenu_Multiplayer);
            var message = new GameObject("message").AddComponent<Text>();
            Set(multiplayer, "unavailableMessage", message);
            Register(manager, new CMenuBase[] { multiplayer }, new CMenuPopup[0]);
            manager.Init();

            // The placeholder text is set as soon as the menu opens, before any Step. Once a
            // next-update date is set, the message names that date instead.
            manager.OpenMenu((int)ECZombieKiller.UIAreaMenuName.Multiplayer);
            Assert.Equal("Multiplayer is not available yet.", message.text);
            Step(2);
            manager.CloseCurrentMenu();
            Step(2);
            zk.settings.nextUpdateDate = "1.5.2030";
            manager.OpenMenu((int)ECZombieKiller.UIAreaMenuName.Multiplayer);
            Assert.Equal("Multiplayer is coming on 1.5.2030.", message.text);

            // The start button says "Continue" once the first day is won.
            GameObject Label(string name) { var go = new GameObject(name); go.SetActive(name == "new"); return go; }
            // The controller chooses its label when it starts, so a second button is built after
            // the level change instead of reusing the first.
            var start = new GameObject("start").AddComponent<CStartGameButtonController>();
            GameObject newGame = Label("new"), cont = Label("continue");
            Set(start, "textNewGame", newGame);
            Set(start, "textContinue", cont);
            Step(1);
            Assert.True(newGame.activeSelf && !cont.activeSelf);
            // One level increment counts as the first day won.
            zk.LevelIncrement();
            var start2 = new GameObject("start2").AddComponent<CStartGameButtonController>();
            Set(start2, "textNewGame", newGame);
            Set(start2, "textContinue", cont);
            Step(1);
            Assert.True(!newGame.activeSelf && cont.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Menu_effect_formats_and_animates_numbers()
        {
            // Thousands are grouped with commas. Positive values get a plus sign, negatives keep
            // their minus, and zero gets no sign.
            Assert.Equal("12,345", CMenuEffect.GetNumber(12345));
            Assert.Equal("+5", CMenuEffect.GetPlusMinusNumberI(5));
            Assert.Equal("-3", CMenuEffect.GetPlusMinusNumberI(-3));
            Assert.Equal("+1.5", CMenuEffect.GetPlusMinusNumberF(1.5f));
            Assert.Equal("0", CMenuEffect.GetPlusMinusNumberF(0f));

            var text = new GameObject("coins").AddComponent<Text>();
            bool done = false;
            // Animates from 0 to 2000 over 1 s and calls back at the end. Partway through, the
            // text holds a value in between, written with the grouping comma.
            CMenuEffect.AnimateNumber(text, 0, 2000, 1f, () => done = true);
            Step(5);
            // Commas are stripped before parsing the grouped number.
            int half = int.Parse(text.text.Replace(",", ""));
            Assert.InRange(half, 1, 1999);
            Step(10);
            Assert.Equal("2,000", text.text);
            Assert.True(done);
            // The prefix and suffix wrap the animated number, which ends on the target value.
            CMenuEffect.AnimateNumberInText(text, "Total: ", " coins", 10, 20, 0.5f);
            Step(10);
            Assert.Equal("Total: 20 coins", text.text);
            var rect = new GameObject("bar", typeof(RectTransform)).GetComponent<RectTransform>();
            CMenuEffect.AnimateSizeDelta(rect, Vector2.zero, new Vector2(100, 20), 0.5f);
            Step(10);
            Assert.Equal(new Vector2(100, 20), rect.sizeDelta);
            AssertNoExceptions();
        }

        [Fact]
        public void Menu_hud_messages_welcome_completed_tooltip_and_kill_spree()
        {
            // Reading Instance makes sure the game singleton exists before the HUD components are
            // enabled.
            CSingleton<CZombieKiller>.Instance.ToString();
            var hud = new GameObject("HUD", typeof(RectTransform));
            // The HUD stays inactive while each component's fields are assigned, and is activated
            // once all are set.
            hud.SetActive(false);
            var welcome = hud.AddComponent<CLevelWelcome>();
            GameObject standard = Ui<RectTransform>("standard", hud.transform).gameObject, boss = Ui<RectTransform>("boss", hud.transform).gameObject;
            Set(welcome, "standartWelcome", standard);
            welcome.bossWelcome = boss;
            Text day = Ui<Text>("day", hud.transform), dayBoss = Ui<Text>("dayBoss", hud.transform), type = Ui<Text>("type", hud.transform);
            Set(welcome, "textDay", day); Set(welcome, "textDayBoss", dayBoss); Set(welcome, "textLevelType", type);
            Set(welcome, "textBackground", Ui<RectTransform>("bg", hud.transform));
            var completed = hud.AddComponent<CLevelCompleted>();
            var completedGroup = Ui<RectTransform>("completed", hud.transform).gameObject;
            completedGroup.SetActive(false);
            Set(completed, "levelCompletedGroup", completedGroup);
            Set(completed, "levelCompletedText", Ui<Text>("completedText", hud.transform));
            var tipObject = Ui<RectTransform>("tooltip", hud.transform).gameObject;
            var tooltip = tipObject.AddComponent<CTooltipController>();
            Text tipText = Ui<Text>("tipText", tipObject.transform);
            Set(tooltip, "tooltipText", tipText);
            Set(tooltip, "tooltipBg", Ui<Image>("tipBg", tipObject.transform));
            var message = Ui<CInGameMessage>("message", hud.transform);
            Set(message, "text", Ui<Text>("messageText", message.transform));
            var announcer = hud.AddComponent<CGameAnnouncer>();
            var images = new List<Image>();
            foreach (string f in new[] { "tripleKillImage", "multiKillImage", "megaKillImage", "ultraKillImage", "monsterKillImage", "ultraMonsterKillImage" })
            {
                images.Add(Ui<Image>(f, hud.transform));
                Set(announcer, f, images[images.Count - 1]);
            }
            foreach (string f in new[] { "topBorder", "bottomBorder", "leftBorder", "rightBorder" }) Set(announcer, f, Ui<RectTransform>(f, hud.transform).transform);
            hud.SetActive(true);

            // Boss rounds use the boss welcome and its day text, other typed rounds use the
            // standard welcome, and a normal round hides the type label.
            welcome.SetTypeOfLevel(ELevelType.Boss, 7);
            Assert.Equal("Day 7", dayBoss.text);
            Assert.Equal("Boss round", type.text);
            Assert.True(boss.activeSelf && !standard.activeSelf);
            welcome.SetTypeOfLevel(ELevelType.Sniper, 8);
            Assert.Equal("Day 8", day.text);
            Assert.Equal("Sniper round", type.text);
            Assert.True(standard.activeSelf && !boss.activeSelf);
            welcome.SetTypeOfLevel(ELevelType.Normal, 9);
            Assert.False(type.gameObject.activeSelf);

            // Showing the completed group also writes its text.
            completed.ShowLevelCompletedGroup();
            Assert.True(completedGroup.activeSelf);
            Assert.Equal("Level completed", Get<Text>(completed, "levelCompletedText").text);

            message.SetText("Find the key");
            Assert.Equal("Find the key", Get<Text>(message, "text").text);
            message.SetActive(false);
            Assert.False(message.gameObject.activeSelf);

            // Tooltips one after another: the second waits until the first has faded out.
            tooltip.AddTooltip("first", 1f);
            // Both tooltips are queued: the first shows at once, and both still count in
            // QueueSize.
            tooltip.AddTooltip("second", 1f);
            Step(2);
            Assert.Equal("first", tipText.text);
            Assert.Equal(2, tooltip.QueueSize);
            Step(8);
            // Ten steps after adding, the first tooltip is fully opaque. The second replaces it
            // only after the first has faded out.
            Assert.Equal(1f, tipText.color.a, 2);
            Step(10);
            Assert.Equal("second", tipText.text);

            // Kill spree: three kills in the time window announce the triple kill.
            announcer.Init();
            // Two kills are not a spree, so the triple-kill image stays transparent. The third
            // kill within the window fades it in, while the next image stays hidden.
            for (int i = 0; i < 2; i++) announcer.AddKill();
            Step(5);
            Assert.Equal(0f, images[0].color.a);
            announcer.AddKill();
            Step(4);
            Assert.True(images[0].color.a > 0f);
            Assert.Equal(0f, images[1].color.a);
            AssertNoExceptions();
        }

        /// <summary>
        /// Registers a rate-us popup, with its button handler component, on the scene's already
        /// initialised manager.
        /// </summary>
        private static CMenuPopupZK AddRateUsPopup(MenuScene scene, out CUIRateUsMenu rateButtons)
        {
            var popup = AddMenu<CMenuPopupZK>(scene.menuManager, "RateUs", EGameMenuId.RateUs);
            rateButtons = popup.gameObject.AddComponent<CUIRateUsMenu>();
            scene.menuManager.AddPopup(popup, false);
            return popup;
        }

        /// <summary>
        /// The counter is built inactive so its levels, PlayerPrefs time key and interval of 3600
        /// are set before it wakes; each check activates a new one.
        /// </summary>
        private static CMenuRateUsCounter RateUsCounter(params int[] levels)
        {
            var go = new GameObject("RateUsCounter");
            go.SetActive(false);
            var counter = go.AddComponent<CMenuRateUsCounter>();
            Set(counter, "rateUsLevels", new List<int>(levels));
            Set(counter, "eventTimeData", "rateUsTime");
            counter.timeBetweenEvent = 3600;
            return counter;
        }

        [Fact]
        public void RateUs_prompt_after_won_levels_or_timer_not_during_hints_and_rate_opens_the_store()
        {
            MenuScene scene = MenuScene.Build();
            Step(2);
            var popup = AddRateUsPopup(scene, out CUIRateUsMenu rate);
            CZombieKiller zk = scene.zk;

            // Not yet: the timer starts.
            RateUsCounter(3).gameObject.SetActive(true);
            Step(15);
            Assert.False(popup.IsActive);
            Assert.True(PlayerPrefs.HasKey("rateUsTime"));

            // Back from a won day 3.
            for (int i = 0; i < 3; i++) zk.LevelIncrement();
            zk.SetComingGame(true);
            zk.LastGameResult = true;
            scene.controller.hintManager.isAnyHintActive = true; // a hint is on screen: no prompt
            RateUsCounter(3).gameObject.SetActive(true);
            Step(15);
            Assert.False(popup.IsActive);
            scene.controller.hintManager.isAnyHintActive = false;
            RateUsCounter(3).gameObject.SetActive(true);
            Step(5);
            Assert.False(popup.IsActive); // shown after one second
            Step(10);
            Assert.True(popup.IsActive);
            scene.menuManager.CloseCurrentPopup();
            Step(5);

            // The timer ran out while the game was closed.
            zk.LastGameResult = false;
            // A saved time of "0" lies more than the interval in the past, so even after a lost
            // game the prompt appears.
            PlayerPrefs.SetString("rateUsTime", "0");
            RateUsCounter(3).gameObject.SetActive(true);
            Step(15);
            Assert.True(popup.IsActive);

            // The rate button opens the game's store page.
            rate.button_Rate();
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.lastOpenedUrl);
            AssertNoExceptions();
        }

        /// <summary>
        /// Holds Escape for one frame, then gives four frames for the menu transition that follows.
        /// </summary>
        private static void PressEscape()
        {
            Input.SetKey(KeyCode.Escape, true);
            Step(1);
            Input.SetKey(KeyCode.Escape, false);
            Step(4);
        }

        [Fact]
        public void Menu_main_menu_boot_back_key_and_buttons()
        {
            MenuScene scene = MenuScene.Build();
            var promo = new GameObject("Promo");
            promo.SetActive(false);
            // The promo manager is assigned before the scene's first frame.
            scene.controller.promoManager = promo.AddComponent<CZKPromoManager>();
            CMainMenuManager menus = scene.menuManager;
            Step(3);
            Assert.Equal((int)EGameMenuId.MainMenu_BaseMenu, menus.GetActualMenu().GetMenuId());
            // Booting the main menu leaves time running at normal speed.
            Assert.Equal(1f, Time.timeScale);
            Set(menus.GetActualMenu(), "allowCloseCurrentMenu", false); // the scene's base menu stays open under the others

            PressEscape(); // nothing under the main menu
            Assert.Equal((int)EGameMenuId.MainMenu_BaseMenu, menus.GetActualMenu().GetMenuId());

            var buttons = new GameObject("Buttons");
            buttons.SetActive(false);
            // The buttons component sits on an inactive object; its handlers are called directly.
            var baseMenu = buttons.AddComponent<CUIBaseMenu>();
            baseMenu.button_StartGameButton();
            Step(3);
            Assert.True(menus.IsActualMenuGunSelect());
            PressEscape();
            Assert.True(menus.IsActualMenuBaseMenu());

            // From the map, back returns to the gun select, but not while a hint is on screen.
            menus.OpenMenu(EMenuId.ZKSelectLevelMap);
            Step(3);
            Assert.True(menus.IsActualMenuMap());
            scene.controller.hintManager.isAnyHintActive = true;
            PressEscape(); // ignored while a hint is shown
            Assert.True(menus.IsActualMenuMap());
            scene.controller.hintManager.isAnyHintActive = false;
            PressEscape();
            Assert.True(menus.IsActualMenuGunSelect());

            baseMenu.button_RateUs();
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.lastOpenedUrl);
            // More Games opens the promo's app info when it is non-empty, and a fallback address
            // otherwise.
            baseMenu.button_MoreGamesButton();
            string moreGames = CSingleton<CPromoManager>.Instance.MoreGamesAppInfo;
            Assert.Equal(moreGames.Length > 0 ? moreGames : "https://moregames.example/cf-moregames", Application.lastOpenedUrl);

            // the options, multiplayer and shop screens and the promo popup, as the scene holds them
            CUIOptions options = OptionsTests.BuildOptions(menus, out _, out _);
            menus.AddMenu(options, false);
            var multiplayer = AddMenu<CMultiplayerMenu>(menus, "Multiplayer", EGameMenuId.MainMenu_Multiplayer);
            Set(multiplayer, "unavailableMessage", new GameObject("message").AddComponent<Text>());
            menus.AddMenu(multiplayer, false);
            var promoPopup = AddMenu<CMenuPopupZK>(menus, "Promo", EGameMenuId.Promo);
            menus.AddPopup(promoPopup, false);
            // One hint group is added per hint, and the free-gift hint is marked complete before
            // the shop is opened.
            for (int g = 0; g < CHintManager.HINTS_COUNT; g++) // the scene's hint groups, the shop's gift hint done
                scene.controller.hintManager.hintGroups.Add(MenuScene.Go("HintGroup" + g, scene.controller.hintManager.transform).AddComponent<CHintGroup>());
            scene.zk.HintDataManager.SetHintGroupComplete(CHintManager.HINT_7_GET_FREE_GIFT, true);
            menus.OpenMenu(EMenuId.ZKShop);
            Step(3);
            Assert.True(menus.IsActualMenuItemsShop());
            // Back from the shop returns to the gun select, and back again returns to the base
            // menu.
            PressEscape();
            Assert.True(menus.IsActualMenuGunSelect());
            PressEscape();
            baseMenu.button_OptionsButton();
            Step(3);
            Assert.Same(options, menus.GetActualMenu());
            Assert.True(Get<GameObject>(options, "resetGameButton").activeSelf); // the main menu's options can reset
            PressEscape();
            Assert.True(menus.IsActualMenuBaseMenu());
            baseMenu.button_MultiplayerButton();
            Step(3);
            Assert.Same(multiplayer, menus.GetActualMenu());
            PressEscape();
            Assert.True(menus.IsActualMenuBaseMenu());
            // The promo button opens the promo popup, and back closes it.
            baseMenu.button_ShowPromoButton();
            Step(3);
            Assert.Same(promoPopup, menus.GetActualPopUp());
            PressEscape();
            Assert.False(menus.IsPopupsActive);
            AssertNoExceptions();
        }

        [Fact]
        public void Menu_main_menu_boot_after_a_game_opens_the_gun_select()
        {
            // Coming back from a game makes the menu boot into the gun select instead of the base
            // menu.
            CSingleton<CZombieKiller>.Instance.SetComingGame(true);
            MenuScene scene = MenuScene.Build();
            Step(3);
            Assert.True(scene.menuManager.IsActualMenuGunSelect());
            AssertNoExceptions();
        }
    }
}
