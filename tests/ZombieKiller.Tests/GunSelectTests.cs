/*
 * Builds a main-menu scene in code and uses it to test the gun select screen: browsing guns,
 * buying a gun and upgrading its four properties. MenuScene creates the objects under an inactive
 * canvas, sets private fields by name with Set and registers the menus with the menu manager. Only
 * after that does it activate the canvas and then the controller object, so components start with
 * their references in place. Each test builds the scene, steps two frames, presses the screen's
 * buttons and checks coins, weapon data and panel texts. It also checks what a save through
 * OnApplicationPause and a fresh CSaveLoadController keeps.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    // The main-menu scene's objects that the gun select, shop, coins and level map jobs use, built as the scene holds them.
    internal sealed class MenuScene
    {
        /// <summary>
        /// The four guns in browsing order. A gun's index here is the value the settings keep as
        /// Actualgun: index 1 is the Pistol and index 3 the Shotgun.
        /// </summary>
        public static readonly EWeaponId[] GunOrder = { EWeaponId.Revolver, EWeaponId.Pistol, EWeaponId.DesertEagle, EWeaponId.Shotgun };
        /// <summary>
        /// Handles to the built objects, kept so tests can press buttons and read state without
        /// searching the hierarchy.
        /// </summary>
        public CZombieKiller zk;
        public CMainMenuController controller;
        public CGunSelectController gunSelect;
        public CCoinsController coins;
        public CGunSelectMenuManager guns;
        public CUIGunMenu gunMenu;
        public CPanelBelowController panel;
        public CWeaponProperty damage, ammo, spread, reloading;
        public GameObject lockedBlock, lockImage, gunLockedInfo, nextGunInfo, panelBelow;
        public Button left, right, buyGunButton;
        public Text coinsText, shopCoinsText, costForBuyGun;
        public CShopMenu shop;
        public CUIBuyMenu buyMenu;
        public CShopMenuButton shopButton;
        public CLevelSelect levelSelect;
        public CUILevelSelectMapMenu mapMenu;
        public CMenuConfirmDialogZK dialog;
        public CMainMenuManager menuManager;
        public Transform canvas;

        /// <summary>
        /// Creates a named object, optionally under a parent without keeping its world position,
        /// and returns the requested component, reusing one the object already has before adding a
        /// new one.
        /// </summary>
        public static T Make<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// Like Make, but returns the bare object.
        /// </summary>
        public static GameObject Go(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Loads a sprite from the Resources UI folder; Resources.Load returns null when no such
        /// asset exists.
        /// </summary>
        static Sprite Sprite(string name) => Resources.Load<Sprite>("UI/" + name);

        /// <summary>
        /// Creates n images named name0 to name(n-1) under one parent.
        /// </summary>
        static Image[] Images(string name, Transform parent, int n)
        {
            var a = new Image[n];
            for (int i = 0; i < n; i++) a[i] = Make<Image>(name + i, parent);
            return a;
        }

        /// <summary>
        /// Builds one upgrade button of the weapon panel: a Button object carrying CWeaponProperty,
        /// its value, add and price texts, its price, add and max-info blocks, and a progress bar
        /// with bars bar1 to bar5, one per level up to the maximum of 5 that the upgrade test
        /// reaches.
        /// </summary>
        internal static CWeaponProperty Property(string name, Transform parent)
        {
            var p = Make<Button>(name, parent).gameObject.AddComponent<CWeaponProperty>();
            // Awake reads the price colour: the object is inactive until the canvas is switched on
            p.value = Make<Text>("value", p.transform); p.valueAdd = Make<Text>("add", p.transform); p.price = Make<Text>("price", p.transform);
            Set(p, "priceBlock", Go("priceBlock", p.transform)); Set(p, "addBlock", Go("addBlock", p.transform)); Set(p, "maxInfoBlock", Go("max", p.transform));
            var bar = Make<CWeaponPropertyProgressBar>("bars", p.transform);
            for (int i = 1; i <= 5; i++) Set(bar, "bar" + i, Go("bar" + i, bar.transform));
            p.progressbar = bar;
            return p;
        }

        /// <summary>
        /// Creates the scene in dependency order: the singleton first, then the gun select parts,
        /// shop, map and menus, and last the controller that is handed all of them.
        /// </summary>
        public static MenuScene Build()
        {
            var s = new MenuScene();
            s.zk = CSingleton<CZombieKiller>.Instance;
            Engine.Step(0.1f); // the loading scene's frame: the game singleton starts before the menu
            var canvasGo = new GameObject("Canvas");
            // The canvas stays inactive while it is filled, so no component on it runs its
            // start-up code before its private fields are set.
            canvasGo.SetActive(false);
            s.canvas = canvasGo.transform;
            var c = s.canvas;

            // gun select: controller with coins, day text, level data
            s.gunSelect = Make<CGunSelectController>("GunSelect", c);
            // The coins controller sits on the gun select object and is given both the gun select
            // coin text and the shop coin text.
            s.coins = s.gunSelect.gameObject.AddComponent<CCoinsController>();
            s.coinsText = Make<Text>("coins", c); s.shopCoinsText = Make<Text>("shopCoins", c);
            Set(s.coins, "textCoinsGunSelect", s.coinsText); Set(s.coins, "textCoinsShop", s.shopCoinsText);
            Set(s.gunSelect, "dayText", Make<Text>("day", c));
            // Each listed field gets its own RectTransform named after it.
            foreach (var f in new[] { "panelBelowRectTransform", "lockedBlockRectTransform", "gunsBlockRectTransform", "gunsLeftRectTransform", "gunsRightRectTransform" })
                Set(s.gunSelect, f, Make<RectTransform>(f, c));
            var levels = new GameObject("LevelController").AddComponent<CLevelController>();
            s.gunSelect.levelController = levels;

            // weapon panel below
            s.panel = Make<CPanelBelowController>("PanelBelow", c);
            // The four upgrade buttons whose texts the upgrade test reads.
            s.damage = Property("damage", c); s.ammo = Property("ammo", c); s.spread = Property("spread", c); s.reloading = Property("reloading", c);
            Set(s.panel, "damage", s.damage); Set(s.panel, "ammo", s.ammo); Set(s.panel, "spread", s.spread); Set(s.panel, "reloading", s.reloading);
            s.costForBuyGun = Make<Text>("cost", c); Set(s.panel, "costForBuyGun", s.costForBuyGun);
            s.buyGunButton = Make<Button>("buyGun", c); s.buyGunButton.gameObject.AddComponent<CScaleAnimationComponent>();
            Set(s.panel, "buyUnlockedButton", s.buyGunButton);
            Set(s.panel, "startButton", Make<Button>("start", c));
            Set(s.panel, "startButtonBossIcon", Make<Image>("boss", c)); Set(s.panel, "startButtonBonusIcon", Make<Image>("bonus", c));

            // gun list with its blocks and arrows
            var gm = Go("GunMenu", c);
            s.guns = gm.AddComponent<CGunSelectMenuManager>();
            // Adds one child per GunOrder entry, each tagged with its weapon id through
            // CWeaponInfo, so the menu's list index matches GunOrder.
            var gunObjects = new GameObject[GunOrder.Length];
            for (int i = 0; i < GunOrder.Length; i++)
            {
                gunObjects[i] = Go(GunOrder[i].ToString(), gm.transform);
                gunObjects[i].AddComponent<CWeaponInfo>().gun = GunOrder[i];
            }
            Set(s.guns, "guns", gunObjects);
            // These are the blocks the menu switches per gun; the tests read panelBelow,
            // lockedBlock, gunLockedInfo and the lock image.
            s.panelBelow = Go("panelBelow", c); s.lockedBlock = Go("locked", c); s.gunLockedInfo = Go("lockedInfo", c); s.nextGunInfo = Go("nextGun", c);
            Set(s.guns, "panelBelow", s.panelBelow); Set(s.guns, "lockedBlock", s.lockedBlock); Set(s.guns, "lockedBlockBuyPart", Go("buyPart", c));
            var lockImage = Make<Image>("lock", c); s.lockImage = lockImage.gameObject; Set(s.guns, "lockImage", lockImage);
            Set(s.guns, "gunLockedInfo", s.gunLockedInfo); Set(s.guns, "nextGunAvailableInfo", s.nextGunInfo);
            // The arrow buttons, which the browsing test finds hidden at the ends of the list.
            s.left = Make<Button>("left", c); s.right = Make<Button>("right", c);
            s.guns.leftGunSelectButton = s.left; s.guns.rightGunSelectButton = s.right;
            s.guns.panelBelowController = s.panel;
            s.gunMenu = gm.AddComponent<CUIGunMenu>();
            // Slide duration and delay between guns. The tests step ten frames after each press
            // before they check the result.
            Set(s.gunMenu, "gunChangeDuration", 0.3f); Set(s.gunMenu, "nextGunDelay", 0.1f);
            s.gunSelect.gunSelectMenuManager = s.guns;

            // The shop and the map are built before the menus are registered and the controller is
            // wired, because both steps use them.
            s.BuildShop(c);
            s.BuildMap(c);

            // menus the controller opens
            s.menuManager = Make<CMainMenuManager>("MenuManager", c);
            var mainMenu = Make<CMenuBaseZK>("MenuMainMenu", c); Set(mainMenu, "id", EGameMenuId.MainMenu_BaseMenu);
            var gunSelectMenu = Make<CMenuBaseZK>("MenuGunSelect", c); Set(gunSelectMenu, "id", EGameMenuId.MainMenu_GunSelect);
            s.mapMenu = Make<CUILevelSelectMapMenu>("MenuLevelSelectMap", c); Set(s.mapMenu, "id", EGameMenuId.MainMenu_LevelSelectMap);
            s.dialog = Make<CMenuConfirmDialogZK>("ConfirmDialog", c); Set(s.dialog, "id", EGameMenuId.StandardPopup);
            Set(s.dialog, "content", Make<Text>("content", s.dialog.transform)); Set(s.dialog, "confirmButton", Go("confirm", s.dialog.transform));
            Set(s.dialog, "okButton", Make<Button>("ok", s.dialog.transform).gameObject); Set(s.dialog, "noButton", Make<Button>("no", s.dialog.transform).gameObject);
            // Registers five base menus and no popups.
            MenuTests.Register(s.menuManager, new CMenuBase[] { mainMenu, gunSelectMenu, s.mapMenu, s.shop, s.dialog }, new CMenuPopup[0]);
            Set(s.menuManager, "baseMenuId", EGameMenuId.MainMenu_BaseMenu);

            // the main-menu controller object: map config and UI effects beside it
            var ctrlGo = new GameObject("MainMenuController");
            ctrlGo.SetActive(false);
            ctrlGo.AddComponent<CLevelSelectMapConfig>();
            var effects = ctrlGo.AddComponent<CUIEffectsManager>();
            // Every listed effect slot gets a CUIEffects with its own particle system, so no slot
            // is left empty.
            foreach (var f in new[] { "hourBonusEffect", "installRewardEffect", "bonusForVideoEffect", "generalCurrencyEffect", "damageCurrencyEffect", "ammoCurrencyEffect",
                "spreadCurrencyEffect", "reloadingCurrencyEffect", "buyWeaponEffect", "smallPack", "normalPack", "monsterPack" })
            {
                var e = Make<CUIEffects>(f, ctrlGo.transform);
                Set(e, "effectParticleSystem", e.gameObject.AddComponent<ParticleSystem>());
                Set(effects, f, e);
            }
            Set(effects, "effectsHolder", Go("effects", ctrlGo.transform));
            var hero = Make<CAnimateAndPlaySound>("hero", ctrlGo.transform);
            Set(hero, "uiImage", Make<Image>("heroImage", hero.transform)); Set(hero, "uiImageForAnimation", Make<Image>("heroFlash", hero.transform));
            // The animation type is a non-public nested enum, so its Shooting value is obtained by
            // reflection; the effect chance is set to 1.
            Set(hero, "animType", Enum.Parse(typeof(CAnimateAndPlaySound).GetNestedType("AnimationType", System.Reflection.BindingFlags.NonPublic), "Shooting")); Set(hero, "chanceForEffectToBePlayer", 1f);
            effects.menuRateUsHeroShooting = hero;
            s.controller = ctrlGo.AddComponent<CMainMenuController>();
            s.controller.gunSelectController = s.gunSelect;
            s.controller.shopMenuController = s.shop;
            s.controller.levelSelectMapManager = s.levelSelect.levelSelectMapManager;
            s.controller.menuManager = s.menuManager;
            s.buyMenu = Make<CUIBuyMenu>("BuyMenu", c);
            // Every purchase-reward and price text of the buy menu gets its own Text.
            foreach (var f in new[] { "purchaseRewardSmallPack", "purchaseRewardNormalPack", "purchaseRewardMonsterPack", "priceSmall", "priceNormal", "priceMonster", "priceFakeNormal" })
                Set(s.buyMenu, f, Make<Text>(f, s.buyMenu.transform));
            s.controller.buyMenuController = s.buyMenu;
            var hints = Go("Hints", null); hints.SetActive(false); // switched off as with dontShowTutorial
            s.controller.hintManager = hints.AddComponent<CHintManager>();

            canvasGo.SetActive(true);
            ctrlGo.SetActive(true);
            return s;
        }

        /// <summary>
        /// Builds the shop menu with an empty item list, one RectTransform serving as both the item
        /// holder and the content holder, and an inactive item prefab whose images, texts, buttons
        /// and gift button are wired as fields.
        /// </summary>
        void BuildShop(Transform c)
        {
            shop = Make<CShopMenu>("MenuShop", c); Set(shop, "id", EGameMenuId.MainMenu_ShopMenu);
            var holder = Make<RectTransform>("items", shop.transform);
            Set(shop, "shopItemsHolder", holder); Set(shop, "contentHolder", holder);
            Set(shop, "horizontalLayout", holder.gameObject.AddComponent<HorizontalLayoutGroup>());
            Set(shop, "scrollRect", Make<ScrollRect>("scroll", shop.transform)); Set(shop, "scrollBar", Make<Scrollbar>("bar", shop.transform));
            Set(shop, "hintButtonAndArrow", Go("hint", shop.transform));
            Set(shop, "shopItems", new System.Collections.Generic.List<CShopItem>());
            shop.normalBackground = Sprite("normal"); shop.giftBackground = Sprite("gift");
            shopButton = Make<Button>("shopButton", c).gameObject.AddComponent<CShopMenuButton>();
            Set(shopButton, "giftAlert", Go("alert", shopButton.transform));
            shop.shopMenuButton = shopButton;

            // the inactive item prefab
            var prefab = new GameObject("ShopItem", typeof(RectTransform));
            // Kept inactive, so the prefab's own components do not start, and copies made from it
            // start inactive too.
            prefab.SetActive(false);
            var item = prefab.AddComponent<CShopItem>();
            item.background = Make<Image>("bg", prefab.transform); item.icon = Make<Image>("icon", prefab.transform);
            item.giftLabel = Go("giftLabel", prefab.transform); item.header = Make<Text>("header", prefab.transform);
            item.unlockIcon = Go("unlock", prefab.transform); item.unlockText = Make<Text>("unlockText", prefab.transform);
            item.currentCount = Make<Text>("count", prefab.transform); item.buyButton = Make<Button>("buy", prefab.transform);
            item.buttonCointIcon = Make<Image>("coin", prefab.transform);
            item.buttonTextLeft = Make<Text>("left", prefab.transform); item.buttonTextRight = Make<Text>("right", prefab.transform);
            Set(item, "coinsParticleSystem", Make<ParticleSystem>("particles", prefab.transform));
            // The gift button points back to its item and uses the Shop.Gift text id.
            var gift = Make<Button>("gift", prefab.transform).gameObject.AddComponent<CGiftItemButton>();
            Set(gift, "thisButton", gift.GetComponent<Button>()); Set(gift, "timeText", Make<Text>("time", gift.transform));
            Set(gift, "finalTextId", "Shop.Gift"); Set(gift, "item", item);
            item.giftButton = gift;
            Set(shop, "shopItemPrefab", prefab);
        }

        /// <summary>
        /// Builds the level map: three background rects, three each of the burn, tear, blood and
        /// coffee images, the round, path, tag and arrow sprites, one boss sprite for BossPriest,
        /// one region starting at level 0 and no map items.
        /// </summary>
        void BuildMap(Transform c)
        {
            var map = Make<CLevelSelectMapManager>("Map", c);
            var backs = Make<RectTransform>("backgrounds", map.transform);
            Set(map, "mapBackgroundsHolder", backs.gameObject);
            Set(map, "rectMapBackgrounds", new[] { Make<RectTransform>("back0", backs), Make<RectTransform>("back1", backs), Make<RectTransform>("back2", backs) });
            Set(map, "burnImages", Images("burn", backs, 3)); Set(map, "tearImages", Images("tear", backs, 3));
            Set(map, "bloodImages", Images("blood", backs, 3)); Set(map, "coffeeImages", Images("coffee", backs, 3));
            map.normalRoundSprites = new[] { Sprite("round1"), Sprite("round2") };
            map.pathSprites = new[] { Sprite("path") };
            map.bossRoundTagSprite = Sprite("bossTag"); map.bonusRoundTagSprite = Sprite("bonusTag");
            map.bonusRoundSprite = Sprite("bonus"); map.regionArrowSprite = Sprite("arrow");
            map.bossSprites = new[] { new CLevelSelectMapManager.BossSprite { enemyType = EEnemyType.BossPriest, bossSprite = Sprite("priest") } };
            map.mapRegions = new[] { new CLevelSelectMapManager.MapRegion { startingLevel = 0, mapRegionSprite = Sprite("region") } };
            map.mapItems = new CLevelSelectMapManager.OnMapItems[0];

            levelSelect = Make<CLevelSelect>("LevelSelect", c);
            levelSelect.levelSelectMapManager = map;
            // The map and the level select refer to each other.
            Set(map, "levelSelect", levelSelect);
            Set(levelSelect, "playerImage", Make<Image>("player", c));
            var scroll = Make<ScrollRect>("scroll", levelSelect.transform);
            var content = Make<RectTransform>("content", scroll.transform);
            scroll.content = content;
            Set(levelSelect, "scrollRect", scroll); Set(levelSelect, "scrollViewContent", content);
            // Level views are placed under the scroll content, and four views are requested.
            Set(levelSelect, "levelViewsParent", content); Set(levelSelect, "wantedLevelViewsCount", 4);

            var prefab = new GameObject("LevelView", typeof(RectTransform));
            prefab.SetActive(false);
            var view = prefab.AddComponent<CLevelView>();
            Set(view, "button", prefab.AddComponent<Button>()); Set(view, "text", Make<Text>("text", prefab.transform));
            Set(view, "rectTransform", prefab.GetComponent<RectTransform>());
            foreach (var f in new[] { "image", "finishedImage", "photoImage", "pathImage", "regionImage", "onMapItemImage" })
                Set(view, f, Make<Image>(f, prefab.transform));
            // The finished image on the prefab gets the tick sprite.
            view.transform.Find("finishedImage").GetComponent<Image>().sprite = Sprite("tick");
            Set(view, "regionArrowsImages", Images("arrow", prefab.transform, 1));
            Set(levelSelect, "levelViewPrefab", prefab);
        }
    }

    public class GunSelectTests : WorldTest
    {
        /// <summary>
        /// Reads the live weapon data held by the game singleton, not the stored copy.
        /// </summary>
        static CPlayerWeaponData Weapon(MenuScene s, EWeaponId id) => s.zk.weaponDataManager.GetPlayerWeaponData(id);

        [Fact]
        public void Browse_guns_slides_wraps_and_remembers_the_gun()
        {
            var s = MenuScene.Build();
            // Two frames let the menu set up the first gun.
            Step(2);
            // At index 0, the Revolver, the left arrow is hidden.
            Assert.False(s.left.gameObject.activeSelf);
            Assert.True(s.lockedBlock.activeSelf); // first gun locked but buyable: no lock image
            Assert.False(s.lockImage.activeSelf);

            // The previous-gun button moves from index 0 to 1, the Pistol.
            s.gunMenu.button_SetPrevGun();
            s.gunMenu.button_SetPrevGun(); // ignored while the gun slides
            Step(10);
            // The menu writes the index to the settings and to the singleton, and selects that one
            // weapon for the game.
            Assert.Equal(1, s.zk.settings.Actualgun);
            Assert.Equal(1, s.zk.GetLastGunInGunSelectMenu());
            Assert.Equal(new[] { EWeaponId.Pistol }, s.zk.selectedWeaponsForGame);
            Assert.True(s.left.gameObject.activeSelf);
            Assert.True(s.lockImage.activeSelf); // previous gun still locked: locked info shown
            Assert.True(s.gunLockedInfo.activeSelf);

            s.gunMenu.button_SetNextGun();
            Step(10);
            // Going next from index 0 wraps to index 3, the Shotgun, where the right arrow hides.
            s.gunMenu.button_SetNextGun(); // wraps from the first gun to the last
            Step(10);
            Assert.Equal(MenuScene.GunOrder.Length - 1, s.zk.settings.Actualgun);
            Assert.Equal(new[] { EWeaponId.Shotgun }, s.zk.selectedWeaponsForGame);
            Assert.False(s.right.gameObject.activeSelf);
            Assert.Equal(3, new CGameSettings(null).Actualgun); // kept for the next start
            AssertNoExceptions();
        }

        [Fact]
        public void Buy_gun_spends_its_full_cost_unlocks_and_saves_it()
        {
            var s = MenuScene.Build();
            Step(2);
            // The Revolver costs 300 of the 500 starting coins.
            s.gunMenu.button_BuyGun();
            Assert.Equal(500 - 300, (int)s.zk.GetCoins());
            Assert.True(Weapon(s, EWeaponId.Revolver).unlocked);
            // Once the gun is bought, the lock block hides and the upgrade panel shows.
            Assert.False(s.lockedBlock.activeSelf);
            Assert.True(s.panelBelow.activeSelf);

            // Pausing the singleton saves, and the loaded copy holds the unlocked gun and the 200
            // coins left.
            s.zk.SendMessage("OnApplicationPause", true);
            var saved = new CSaveLoadController().LoadData();
            Assert.True(saved.weapons[EWeaponId.Revolver].unlocked);
            Assert.Equal(200, (int)saved.coins);
            AssertNoExceptions();
        }

        [Fact]
        public void Buy_gun_is_refused_without_coins_and_while_the_previous_gun_is_locked()
        {
            var s = MenuScene.Build();
            Step(2);
            // This moves to index 1, the Pistol, while the Revolver is still locked.
            s.gunMenu.button_SetPrevGun();
            Step(10);
            // pistol: revolver before it still locked
            Assert.False(s.buyGunButton.interactable);

            s.gunMenu.button_SetNextGun();
            Step(10);
            // Buys the Revolver (500 → 200 coins), then goes back to the Pistol.
            s.gunMenu.button_BuyGun();
            s.gunMenu.button_SetPrevGun();
            Step(10);
            Assert.True(s.lockedBlock.activeSelf);
            // The Pistol's cost is shown with a thousands separator.
            Assert.Equal("1,900", s.costForBuyGun.text);
            Assert.False(s.buyGunButton.interactable); // 200 coins for 1900
            // Pressing buy anyway changes nothing: the coins stay at 200 and the Pistol stays
            // locked.
            s.gunMenu.button_BuyGun();
            Assert.Equal(200, (int)s.zk.GetCoins());
            Assert.False(Weapon(s, EWeaponId.Pistol).unlocked);
            AssertNoExceptions();
        }

        [Fact]
        public void Upgrades_cost_by_level_save_the_level_and_show_on_the_panel()
        {
            var s = MenuScene.Build();
            Step(2);
            // Each first upgrade costs 100, so 500 − 4 × 100 = 100 coins are left, with the
            // Revolver still unbought.
            s.panel.button_Damage();
            s.panel.button_Ammo();
            s.panel.button_Spread();
            s.panel.button_Reloading();
            Assert.Equal(100, (int)s.zk.GetCoins());
            var w = Weapon(s, EWeaponId.Revolver);
            Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { w.levelDamage, w.levelAmmo, w.levelSpread, w.levelReloading });
            // Damage reads 25 at level 2, and the next level is priced at 200.
            Assert.Equal("25", s.damage.value.text);
            Assert.Equal("200", s.damage.price.text);
            Assert.Equal("7", s.ammo.value.text);
            Assert.Equal(2, s.damage.progressbar.currentLevel);
            // The add texts show the next level's change: damage and ammo go up, spread and reload
            // time go down.
            Assert.Equal(new[] { "+5", "+1", "-4", "-0.2" }, new[] { s.damage.valueAdd.text, s.ammo.valueAdd.text, s.spread.valueAdd.text, s.reloading.valueAdd.text });

            s.panel.button_Damage(); // 200 > 100 coins
            Assert.Equal(2, Weapon(s, EWeaponId.Revolver).levelDamage);
            // A price the player cannot afford turns red, and the button is disabled.
            Assert.Equal(Color.red, s.damage.price.color);
            Assert.False(s.damage.GetComponent<Button>().interactable);

            s.zk.SetCoins(100000);
            // Three more upgrades take damage from level 2 to 5.
            for (int i = 0; i < 3; i++) s.panel.button_Damage();
            int coins = (int)s.zk.GetCoins();
            // Two presses at the maximum cost nothing and leave the level at 5.
            s.panel.button_Damage(); s.panel.button_Damage();
            Assert.Equal(5, Weapon(s, EWeaponId.Revolver).levelDamage); // max level
            Assert.Equal(coins, (int)s.zk.GetCoins());
            Assert.True(Get<GameObject>(s.damage, "maxInfoBlock").activeSelf);
            Assert.False(s.damage.GetComponent<Button>().interactable);
            // The saved data keeps the damage level of 5.
            s.zk.SendMessage("OnApplicationPause", true);
            Assert.Equal(5, new CSaveLoadController().LoadData().weapons[EWeaponId.Revolver].levelDamage);
            AssertNoExceptions();
        }
    }
}
