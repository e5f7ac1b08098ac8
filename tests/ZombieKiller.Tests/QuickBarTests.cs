/*
 * Covers the in-game quick bar, built from the player's owned items. Game starts a level through
 * WeaponTests.StartGame with the given count of each item, then steps one frame so the bar builds
 * itself. Button reads the bar's private dictionary of buttons keyed by EShopItemID, and Click
 * invokes a button's onClick directly. A weapon switch first enters SwitchingOff and needs a few
 * frames before the new ActualWeapon is Idle. Grenade throws and first-aid use are triggered by
 * calling their animation-event methods by name.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class QuickBarTests : WorldTest
    {
        private static CZombieKiller ZK => CSingleton<CZombieKiller>.Instance;

        private static PlayerScene Game(int items)
        {
            // The items argument sets how many of each shop item the player owns; 0 leaves the bar
            // empty.
            var s = WeaponTests.StartGame(items: items);
            Step(1);   // the quick bar builds itself on Start
            return s;
        }

        private static CQuickBarButton Button(PlayerScene s, EShopItemID id) =>
            Get<Dictionary<EShopItemID, CQuickBarButton>>(s.hud.gameQuickBar, "quickBarButtonsDictionary")[id];

        /// <summary>
        /// Invoking onClick skips any pointer or raycast handling.
        /// </summary>
        private static void Click(CQuickBarButton b) => Get<UnityEngine.UI.Button>(b, "button").onClick.Invoke();

        [Fact]
        public void QuickBar_is_built_from_owned_items_and_switches_weapons()
        {
            var s = Game(items: 2);
            // With items, the bar holds four buttons, one of them keyed None, which returns to the
            // revolver.
            Assert.Equal(4, s.hud.gameQuickBar.GetNumberOfButtons());
            // The count label shows the owned amount, 2 here.
            Assert.Equal("2", Get<UnityEngine.UI.Text>(Button(s, EShopItemID.Grenade), "textNumOfItems").text);
            Click(Button(s, EShopItemID.SniperAmmo));
            // The click starts switching away from the current weapon on the same call, before any
            // frame passes.
            Assert.Equal(EWeaponState.SwitchingOff, s.weapons.State);
            Step(5);
            Assert.Equal("SniperSwissZFKar(Clone)", s.weapons.ActualWeapon.name);
            Assert.Equal(EWeaponState.Idle, s.weapons.State);
            // The selected weapon's button is disabled, while the None button stays usable to
            // switch back.
            Assert.False(Get<UnityEngine.UI.Button>(Button(s, EShopItemID.SniperAmmo), "button").interactable);
            Assert.True(Get<UnityEngine.UI.Button>(Button(s, EShopItemID.None), "button").interactable);
            // The sniper zoom slider is shown only while the sniper is held.
            Assert.True(s.sniperSlider.gameObject.activeInHierarchy);
            Click(Button(s, EShopItemID.None));
            Step(5);
            Assert.Equal("Revolver(Clone)", s.weapons.ActualWeapon.name);
            AssertNoExceptions();
            // Clear resets the world so the second game in this test starts fresh.
            Clear();

            s = Game(items: 0);
            Assert.Equal(0, s.hud.gameQuickBar.GetNumberOfButtons());
            // With nothing owned, the bar has no buttons and its rect is hidden.
            Assert.False(Get<RectTransform>(s.hud.gameQuickBar, "rectQuickBar").gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Grenade_aims_throws_on_the_animation_event_and_returns_to_the_gun_when_used_up()
        {
            var s = Game(items: 1);
            var ground = new GameObject("Ground");
            // The box is 1 deep and centred at z 10, so its front face is at z 9.5, where the aim
            // point lands.
            ground.transform.position = new Vector3(0, 0, 10);
            ground.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
            Click(Button(s, EShopItemID.Grenade));
            Step(6);
            var grenade = s.weapons.ActualWeapon;
            Assert.Equal("Grenade(Clone)", grenade.name);
            Assert.True(s.player.lineRenderer.enabled);
            Assert.Equal(new Vector3(0, 0, 9.5f), Get<Vector3>(grenade, "targetPosition"));
            Assert.Equal(new Vector3(0, 0, 9.5f), s.player.throwableAimSphere.transform.position);

            s.input.button_SetStateFiringStart();
            Step(1);
            // Pressing fire alone does not throw; the grenade is spawned by the animation event
            // called here.
            Call(grenade, "animation_OnThrow");
            var thrown = Object.FindObjectOfType<CGrenade>();
            Assert.NotNull(thrown);
            Assert.Equal(100, Get<int>(thrown, "damageOfGrenade"));     // 100 x the church's grenade multiplier 1
            // The count drops to 0 at the throw event, and the button label follows it.
            Assert.Equal(0, ZK.ShopItemDataManager.GetPlayerShopItemData(EShopItemID.Grenade).count);
            Assert.Equal("0", Get<UnityEngine.UI.Text>(Button(s, EShopItemID.Grenade), "textNumOfItems").text);
            // With none left, the after-throw event switches back to the revolver within 5 frames.
            Call(grenade, "animation_AfterThrow");
            Step(5);
            Assert.Equal("Revolver(Clone)", s.weapons.ActualWeapon.name);
            AssertNoExceptions();
        }

        [Fact]
        public void FirstAid_heals_up_to_the_maximum_is_used_up_and_is_refused_at_full_health()
        {
            var s = Game(items: 2);
            Click(Button(s, EShopItemID.FirstAidKid));
            Step(5);
            var kit = s.weapons.ActualWeapon;
            // At full health, pressing fire does not use a kit.
            s.input.button_SetStateFiringStart();
            Step(1);
            Assert.Equal(2, ZK.ShopItemDataManager.GetPlayerShopItemData(EShopItemID.FirstAidKid).count);   // full health: refused
            Step(2);
            // The refusal tooltip appears a couple of frames after the press.
            Assert.Equal("Your health is full", Get<UnityEngine.UI.Text>(s.hud.tooltipController, "tooltipText").text);

            // With health at 30, the use event restores it to the maximum and takes one kit.
            s.player.health = 30;
            s.input.button_SetStateFiringStart();
            Step(10);
            Call(kit, "animation_OnUse");
            Assert.Equal(100, (int)s.player.health);                      // 30 + 100, capped at the maximum
            Assert.Equal(1, ZK.ShopItemDataManager.GetPlayerShopItemData(EShopItemID.FirstAidKid).count);
            // The HUD health bar shows 100 percent after healing.
            Assert.Equal(100f, Get<CProgressBar>(s.hud, "healthBar").percentage);
            AssertNoExceptions();
        }
    }
}
