using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class HintTests : WorldTest
    {
        // The main menu with its gun-select screen (CUIGunSelectorMenu) and the hint canvas as the scene holds it:
        // CHintManager with the 8 hint groups in index order, each group's parts chained, and CUIHintManager whose
        // handlers the hint buttons call.
        private sealed class HintScene
        {
            public MenuScene s;
            public CHintManager hints;
            public CUIHintManager ui;
            public CHintGroup[] groups = new CHintGroup[CHintManager.HINTS_COUNT];
            public CHintPart[][] parts = new CHintPart[CHintManager.HINTS_COUNT][];
            public CWeaponProperty damageCopy;
            public CUIBaseMenu baseMenu;
            public RectTransform tutor, tutorEnd, bubble;
            public GameObject giftHint;
        }

        /// <summary>
        /// Hint objects need a RectTransform from the start. active lets them be built switched
        /// off.
        /// </summary>
        private static GameObject Go(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Builds an upgrade button copy that mirrors the real button and puts it in the UI hint
        /// manager's field of the same name.
        /// </summary>
        private static CWeaponProperty PropertyCopy(CUIHintManager ui, string field, CWeaponProperty from, Transform parent)
        {
            CWeaponProperty p = MenuScene.Property(field, parent);
            var copy = p.gameObject.AddComponent<CHintWeaponPropertyCopy>();
            Set(copy, "copyFrom", from); Set(copy, "copyTo", p); Set(copy, "arrow", Go("arrow", p.transform));
            Set(ui, field, copy);
            return p;
        }

        private static HintScene Build()
        {
            var h = new HintScene { s = MenuScene.Build() };
            MenuScene s = h.s;
            var promo = new GameObject("Promo");
            promo.SetActive(false);
            s.controller.promoManager = promo.AddComponent<CZKPromoManager>();

            // the gun-select screen itself (MenuScene holds a plain menu under its id): registered in that menu's place
            GameObject selectorGo = Go("MenuGunSelectScreen", s.canvas, false);
            var selector = selectorGo.AddComponent<CUIGunSelectorMenu>();
            Set(selector, "id", EGameMenuId.MainMenu_GunSelect);
            Set(selector, "shopButton", s.shopButton);
            selectorGo.SetActive(true);
            foreach (CMenuBase menu in new CMenuBase[] { selector, s.shop }) // both play their 1 s open and close clips
            {
                Set(menu, "overrideController", new AnimatorOverrideController());
                // Removing the old entry first leaves one menu per id in menusDb.
                Get<Dictionary<int, CMenuBase>>(s.menuManager, "menusDb").Remove(menu.GetMenuId());
                s.menuManager.AddMenu(menu, false);
            }
            h.baseMenu = MenuScene.Make<CUIBaseMenu>("BaseMenuButtons", s.canvas);

            var root = new GameObject("HintCanvas", typeof(RectTransform));
            root.SetActive(false);
            h.hints = root.AddComponent<CHintManager>();
            h.ui = root.AddComponent<CUIHintManager>();
            Set(h.ui, "hintManager", h.hints); Set(h.ui, "cuiGunMenu", s.gunMenu); Set(h.ui, "cuiGunSelectMenu", selector); Set(h.ui, "panelBelow", s.panel);
            // Parts per group index: the welcome (0) and the second-gun hint (5) each have two
            // parts.
            int[] partCounts = { 2, 1, 1, 1, 1, 2, 1, 1 };
            for (int g = 0; g < CHintManager.HINTS_COUNT; g++)
            {
                GameObject groupGo = Go("HintGroup" + g, root.transform, false);
                var group = groupGo.AddComponent<CHintGroup>();
                var parts = new List<CHintPart>();
                for (int p = 0; p < partCounts[g]; p++)
                {
                    var part = Go("Part" + p, groupGo.transform, false).AddComponent<CHintPart>();
                    Set(part, "group", group);
                    // Each part points to the next. The last part has none, so a tap on it ends
                    // the group.
                    if (p > 0) Set(parts[p - 1], "nextPart", part);
                    parts.Add(part);
                }
                Set(group, "hintParts", parts);
                // The gun arrows are disabled while a hint shows.
                Set(group, "disableButtons", new List<Button> { s.left, s.right });
                h.groups[g] = group;
                h.parts[g] = parts.ToArray();
                // List order is the index order the HINT_ constants use.
                h.hints.hintGroups.Add(group);
            }
            // the welcome's tutor slides in from the left, then its bubble grows
            h.tutor = Go("Tutor", h.parts[0][0].transform).GetComponent<RectTransform>();
            var tutor = h.tutor.gameObject.AddComponent<CHintTutor>();
            RectTransform start = Go("TutorStart", root.transform).GetComponent<RectTransform>();
            // The tutor slides from x -300 to 100, the end position the test checks.
            start.anchoredPosition = new Vector2(-300, 0);
            h.tutorEnd = Go("TutorEnd", root.transform).GetComponent<RectTransform>();
            h.tutorEnd.anchoredPosition = new Vector2(100, 0);
            h.bubble = Go("Bubble", h.tutor).GetComponent<RectTransform>();
            Set(tutor, "tutorStart", start); Set(tutor, "tutorEnd", h.tutorEnd); Set(tutor, "bubble", h.bubble);
            // the upgrade hint shows copies of the weapon buttons
            Transform upgrade = h.parts[2][0].transform;
            h.damageCopy = PropertyCopy(h.ui, "buttonDamage", s.damage, upgrade);
            PropertyCopy(h.ui, "buttonAmmo", s.ammo, upgrade);
            PropertyCopy(h.ui, "buttonSpread", s.spread, upgrade);
            PropertyCopy(h.ui, "buttonReloading", s.reloading, upgrade);
            // the gift hint's button copy and arrow, which the shop attaches to its gift button
            h.giftHint = Go("HintButtonAndArrow", h.parts[7][0].transform);
            // Replaces the shop's own hint object, so the test can read this one's position.
            Set(s.shop, "hintButtonAndArrow", h.giftHint);

            // The controller was wired to the inactive hint manager from MenuScene; it uses this
            // one from here on.
            s.controller.hintManager = h.hints;
            root.SetActive(true);
            return h;
        }

        // Steps frames until the menu with the id is open (menu clips take their time).
        private static void Until(CMenuManager menus, EGameMenuId id)
        {
            // At most 100 steps. A menu that never opens fails the assertion instead of looping
            // forever.
            for (int i = 0; i < 100 && (menus.GetActualMenu() == null || menus.GetActualMenu().GetMenuId() != (int)id || menus.GetActualMenu().MenuState != CMenuBase.EMenuState.Opened); i++) Step(1);
            Assert.Equal((int)id, menus.GetActualMenu().GetMenuId());
        }

        [Fact]
        public void Hints_first_day_welcome_buy_gun_upgrade_and_level_select()
        {
            HintScene h = Build();
            MenuScene s = h.s;
            Step(2);
            // OnEnable already ran when MenuScene was built, before these hints were wired, so it
            // is called again.
            Call(s.controller, "OnEnable"); // the main menu shows the welcome
            Assert.Same(h.groups[0], h.hints.activeHint);
            Assert.True(h.hints.isAnyHintActive);
            Assert.True(h.parts[0][0].gameObject.activeSelf);
            Assert.False(s.left.enabled);
            Step(10);
            Assert.Equal(h.tutorEnd.anchoredPosition.x, h.tutor.anchoredPosition.x);
            Assert.Equal(Vector3.one, h.bubble.localScale);
            h.hints.SetActiveHint(CHintManager.HINT_3_START_GAME); // one hint at a time
            Assert.Same(h.groups[0], h.hints.activeHint);

            h.ui.OnPointerDown(null); // a tap moves to the next part, the last one ends the hint
            Assert.True(h.parts[0][1].gameObject.activeSelf && !h.parts[0][0].gameObject.activeSelf);
            h.ui.OnPointerDown(null);
            Assert.False(h.hints.isAnyHintActive);

            h.baseMenu.button_StartGameButton(); // the gun select shows "buy the gun"
            Until(s.menuManager, EGameMenuId.MainMenu_GunSelect);
            Assert.Same(h.groups[1], h.hints.activeHint);

            h.ui.button_hint_1_buyGun();
            Assert.True(s.zk.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver).unlocked);
            // 500 - 300 for the Revolver = 200.
            Assert.Equal(200, (int)s.zk.GetCoins());
            Assert.Same(h.groups[2], h.hints.activeHint);
            Assert.True(h.hints.isAnyHintActive);

            h.ui.button_hint_2_upgradeDamage(); // the first upgrade refreshes its copy, the second ends the hint
            Assert.Equal(2, s.zk.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver).levelDamage);
            Assert.Equal(s.damage.value.text, h.damageCopy.value.text);
            Assert.Equal(s.damage.price.text, h.damageCopy.price.text);
            Assert.Same(h.groups[2], h.hints.activeHint);
            h.ui.button_hint_2_upgradeAmmo();
            // Two level-1 upgrades at 100 each: 200 - 200 = 0.
            Assert.Equal(0, (int)s.zk.GetCoins());
            Assert.Same(h.groups[3], h.hints.activeHint);

            h.ui.button_hint_3_LevelSelect();
            Until(s.menuManager, EGameMenuId.MainMenu_LevelSelectMap);
            Assert.False(h.hints.isAnyHintActive);
            AssertNoExceptions();
        }

        // The player after the first day: revolver bought and upgraded twice, one day won.
        private static void AfterFirstDay(int day)
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            CPlayerWeaponData revolver = zk.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver);
            revolver.unlocked = true;
            revolver.levelDamage = 2;
            revolver.levelAmmo = 2;
            zk.hasPlayed = true;
            while (zk.GetPlayerData().GetDay() < day) zk.GetPlayerData().LevelIncrement();
        }

        [Fact]
        public void Hints_second_day_upgrade_again_then_shop_and_gift_saved_as_done()
        {
            AfterFirstDay(2);
            HintScene h = Build();
            MenuScene s = h.s;
            Step(2);
            h.baseMenu.button_StartGameButton();
            Until(s.menuManager, EGameMenuId.MainMenu_GunSelect);
            Assert.Same(h.groups[4], h.hints.activeHint); // day 2, coins for an upgrade: upgrade again (the shop hint waits)
            h.ui.button_hint_2_upgradeSpread();
            Assert.Equal(2, s.zk.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver).levelSpread);
            Assert.False(h.hints.isAnyHintActive);
            // The finished group is stored as complete.
            Assert.True(s.zk.HintDataManager.GetHintGroupComplete(CHintManager.HINT_4_UPGRADE_2));

            s.menuManager.OpenMenu(EMenuId.ZKMainMenu);
            Until(s.menuManager, EGameMenuId.MainMenu_BaseMenu);
            h.baseMenu.button_StartGameButton(); // back at the gun select: the upgrade hint is done, the shop hint shows
            Until(s.menuManager, EGameMenuId.MainMenu_GunSelect);
            Assert.Same(h.groups[6], h.hints.activeHint);
            h.ui.button_hint_6_goToShop();
            Until(s.menuManager, EGameMenuId.MainMenu_ShopMenu);
            Assert.Same(h.groups[7], h.hints.activeHint); // the shop shows the gift hint over its gift button
            CGiftItemButton gift = s.shop.GetShopItemFromList(EShopItemID.None, true).giftButton;
            Assert.False(gift.gameObject.activeSelf);
            // The hint object is moved to the gift button's position.
            Assert.Equal(gift.transform.position.x, h.giftHint.transform.position.x);
            Assert.True(gift.GetComponent<Button>().interactable); // countdown finished for the hint

            h.ui.button_hint_7_getFreeGift();
            Assert.Equal(1, s.zk.ShopItemDataManager.GetPlayerShopItemData(EShopItemID.FirstAidKid).count);
            Assert.True(gift.gameObject.activeSelf);
            Assert.False(h.hints.isAnyHintActive);
            s.zk.SaveGame();
            List<bool> saved = new CSaveLoadController().LoadData().hintGroupsComplete;
            Assert.True(saved[4] && saved[6] && saved[7]);
            // Group 5 never showed, so it stays not done.
            Assert.False(saved[5]);

            s.shop.button_BackToGunSelect(); // nothing more to show
            Until(s.menuManager, EGameMenuId.MainMenu_GunSelect);
            Assert.False(h.hints.isAnyHintActive);
            AssertNoExceptions();
        }

        [Fact]
        public void Hints_done_groups_hand_on_to_the_next_and_none_show_with_tutorials_off()
        {
            CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver).unlocked = true; // bought, not upgraded
            HintScene h = Build();
            // With auto-show, a group already done hands on to the next one.
            Set(h.groups[0], "autoShowNextGroup", true);
            Set(h.groups[1], "autoShowNextGroup", true);
            Step(2);
            Call(h.s.controller, "OnEnable"); // welcome and buy gun are done: the upgrade hint shows
            Assert.Same(h.groups[2], h.hints.activeHint);
            Assert.False(h.groups[0].gameObject.activeSelf || h.groups[1].gameObject.activeSelf);

            // Builds a fresh world so the flag below applies from the start.
            Clear();
            CScriptableSingleton<CConfigDebug>.Instance.dontShowTutorial = true;
            try
            {
                h = Build();
                Step(2);
                Call(h.s.controller, "OnEnable");
                Assert.False(h.hints.gameObject.activeSelf);
                Assert.False(h.hints.isAnyHintActive);
                Assert.Null(h.hints.activeHint);
            }
            finally { CScriptableSingleton<CConfigDebug>.Instance.dontShowTutorial = false; }
            AssertNoExceptions();
        }

        [Fact]
        public void Hints_buy_second_gun_when_coins_reach_its_price_from_day_eleven()
        {
            AfterFirstDay(11);
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            zk.HintDataManager.SetHintGroupComplete(CHintManager.HINT_6_GO_TO_SHOP, true);
            zk.SetCoins(1000);
            HintScene h = Build();
            MenuScene s = h.s;
            Step(2);
            s.coins.AddCoins(1000); // not at the gun select: no hint
            Assert.False(h.hints.isAnyHintActive);
            // AddCoins raised the coins to 2000; they are set back to 1000 before the gun select
            // opens.
            zk.SetCoins(1000);
            h.baseMenu.button_StartGameButton();
            Until(s.menuManager, EGameMenuId.MainMenu_GunSelect);
            Assert.False(h.hints.isAnyHintActive); // 1000 coins, the pistol costs 1900

            // 1000 + 1000 = 2000, which reaches the Pistol's 1900.
            s.coins.AddCoins(1000);
            Assert.Same(h.groups[5], h.hints.activeHint);
            h.ui.button_hint_nextGun();
            Step(10);
            Assert.Equal(EWeaponId.Pistol, s.guns.GetActualCWeaponInfo().gun);
            Assert.True(h.parts[5][1].gameObject.activeSelf);
            h.ui.button_hint_buy2ndGun();
            Assert.True(zk.weaponDataManager.GetPlayerWeaponData(EWeaponId.Pistol).unlocked);
            // 2000 - 1900 = 100.
            Assert.Equal(100, (int)zk.GetCoins());
            Assert.False(h.hints.isAnyHintActive); // the shop hint that follows is done already
            // The group is complete now, so asking for it shows nothing.
            h.hints.SetActiveHint(CHintManager.HINT_5_BUY_2ND_GUN);
            Assert.False(h.hints.isAnyHintActive);
            AssertNoExceptions();
        }
    }
}
