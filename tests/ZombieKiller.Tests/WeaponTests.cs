/*
 * These tests check the first-person weapon controller's loadout, firing, reloading, melee, sniper
 * zoom, pause and light handling. StartGame writes the player level and shop item counts into the
 * CZombieKiller singleton, builds the weapon prefabs, the player scene and the pool prefabs, then
 * optionally creates the loadout. Armed first narrows the selection to one weapon and sets its
 * damage and reload levels, so it must run before StartGame reads that data. Prop places a boxed
 * CHittableObject where the shots and swings land, and its private currentHealth is read back to
 * measure damage. The tests then press input buttons, step frames and compare health, ammo text,
 * weapon state and gameplay statistics.
 */
using System.Linq;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class WeaponTests : WorldTest
    {
        /// <summary>
        /// This singleton holds the player data, shop items, weapon data and selection that the
        /// loadout reads, so it must be changed before InitWeaponController runs.
        /// </summary>
        private static CZombieKiller ZK => CSingleton<CZombieKiller>.Instance;

        // The game scene's player side, the weapon and pool prefabs, shop items owned, then the loadout as CGameController.InitGame makes it.
        internal static PlayerScene StartGame(int level = 0, int items = 0, bool init = true)
        {
            ZK.GetPlayerData().level = level;
            // The sniper ammo, grenade and first aid kit counts all get the same value.
            foreach (EShopItemID id in new[] { EShopItemID.SniperAmmo, EShopItemID.Grenade, EShopItemID.FirstAidKid })
                ZK.ShopItemDataManager.GetPlayerShopItemData(id).count = items;
            PlayerBuilders.WeaponPrefabs();
            var s = PlayerBuilders.Build();
            PlayerBuilders.PoolPrefabs();
            // With init false a test can change data such as the level on the built scene and call
            // InitWeaponController itself, as the bonus level test does.
            if (init) s.weapons.InitWeaponController();
            return s;
        }

        /// <summary>
        /// The weapons are the children of the controller's transform that carry a CFPSWeaponBase,
        /// in child order; other children are dropped.
        /// </summary>
        private static CFPSWeaponBase[] Weapons(PlayerScene s) =>
            Enumerable.Range(0, s.weapons.transform.childCount).Select(i => s.weapons.transform.GetChild(i).GetComponent<CFPSWeaponBase>()).Where(w => w != null).ToArray();

        [Fact]
        public void Loadout_creates_the_selected_and_special_weapons_and_draws_the_first()
        {
            var s = StartGame();
            var weapons = Weapons(s);
            // The loadout is the selected weapon, then the first aid kit, grenade and sniper, each
            // cloned from its prefab; the default selection here gives the Revolver.
            Assert.Equal(new[] { "Revolver", "FirstAidKit", "Grenade", "SniperSwissZFKar" }, weapons.Select(w => w.name.Replace("(Clone)", "")).ToArray());
            Assert.True(weapons[0].gameObject.activeSelf);
            Assert.All(weapons.Skip(1), w => Assert.False(w.gameObject.activeSelf));
            // The special weapon indexes match that child order: 1, 2 and 3.
            Assert.Equal((1, 2, 3), (s.weapons.firstAidKitIndex, s.weapons.grenadeWeaponIndex, s.weapons.sniperWeaponIndex));
            Assert.Same(weapons[0], s.weapons.ActualWeapon);
            Assert.Equal(EWeaponState.Idle, s.weapons.State);
            // Without a limited reserve the ammo text is just the magazine size for the weapon's
            // current level.
            Assert.Equal(ZK.weaponDataManager.GetWeaponAmmoForActualLevel(EWeaponId.Revolver).ToString(), s.ammoText.text);
            AssertNoExceptions();
        }

        [Fact]
        public void Loadout_on_a_bonus_level_takes_its_weapon_with_its_damage()
        {
            var probe = StartGame(init: false);
            var levels = probe.game.levelController;
            // This is the first bonus level with a weapon damage; First throws if the level list
            // has none.
            int bonus = Enumerable.Range(0, levels.GetLevelsCount()).First(i => levels.GetLevelInfo(i).levelType == ELevelType.Bonus && levels.GetLevelInfo(i).weaponDamage > 0);
            ZK.GetPlayerData().level = bonus;
            probe.weapons.InitWeaponController();
            var weapons = Weapons(probe);
            var info = levels.GetLevelInfo(bonus);
            Assert.Equal(info.weaponId.ToString(), weapons[0].name.Replace("(Clone)", ""));
            // The level's damage is written into the melee config of its weapon; the cast assumes
            // that weapon is melee.
            Assert.Equal(info.weaponDamage, ((CConfigPlayerWeaponMelee)ZK.weaponDataManager.configPlayerWeaponDic[info.weaponId]).damage);
            // The bonus weapon takes the selected weapon's place, so there are still four weapons.
            Assert.Equal(4, weapons.Length);
            var prop = Prop(new Vector3(0, 0, 1.5f), 100000);
            probe.input.button_SetStateFiringStart();
            Step(1);
            // Melee damage lands on the animation event, which is invoked here by name.
            Call(probe.weapons.ActualWeapon, "animation_Attack");
            Assert.Equal(100000 - info.weaponDamage, Get<int>(prop, "currentHealth"));
            AssertNoExceptions();
        }

        // A prop in front of the player: what the game's raycast hits.
        internal static CHittableObject Prop(Vector3 at, int health)
        {
            var go = new GameObject("Prop");
            go.transform.position = at;
            // The 4 by 4 box is wide enough for the centre ray to hit it.
            go.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
            var prop = go.AddComponent<CHittableObject>();
            // Both health fields are set so the prop starts at full health.
            Set(prop, "currentHealth", health);
            Set(prop, "maxHealth", health);
            return prop;
        }

        private static PlayerScene Armed(EWeaponId id, int levelDamage = 1, int levelReloading = 1, int level = 0, int items = 0)
        {
            // With a single selected weapon it is index 0 and is drawn first.
            ZK.selectedWeaponsForGame = new[] { id };
            var data = ZK.weaponDataManager.GetPlayerWeaponData(id);
            data.levelDamage = levelDamage;
            data.levelReloading = levelReloading;
            return StartGame(level, items);
        }

        [Fact]
        public void Shooting_deals_damage_by_level_counts_ammo_and_stats_and_reloads_when_empty()
        {
            var s = Armed(EWeaponId.SMG, levelDamage: 3);
            var prop = Prop(new Vector3(0, 0, 10), 100000);
            var stats = s.player.gameplayAnalyzer;
            s.input.button_SetStateFiringStart();
            // Fire is held for five frames; the accepted range of 2 to 5 shots leaves room for the
            // fire rate.
            Step(5);
            s.input.button_SetStateFiringStop();
            Step(1);
            int shots = stats.Shots;
            Assert.InRange(shots, 2, 5);
            // At level 3 each shot deals 220 + 55 × 2 = 330.
            Assert.Equal(100000 - shots * 330, Get<int>(prop, "currentHealth"));   // 220 + 55 per level above 1
            Assert.Equal((30 - shots).ToString(), s.ammoText.text);
            Assert.Equal(shots, Get<int>(s.hud.evaluationController, "numberOfShots"));
            Assert.Equal(EWeaponState.Idle, s.weapons.State);

            // holding fire empties the magazine, then the weapon reloads by itself and fills it again
            s.input.button_SetStateFiringStart();
            // Steps until the reload starts, capped at 100 frames so that a weapon which never
            // reloads fails the asserts instead of looping forever.
            for (int i = 0; i < 100 && s.weapons.State != EWeaponState.Reloading; i++) Step(1);
            // The shots count adds up over both bursts, reaching the magazine's 30 before the
            // reload.
            Assert.Equal(30, stats.Shots);
            Assert.Equal("0", s.ammoText.text);
            Assert.Equal(EWeaponState.Reloading, s.weapons.State);
            Step(25);
            Assert.Equal("30", s.ammoText.text);
            Assert.Equal(1, stats.Reloads);
            Assert.Equal(EWeaponState.Idle, s.weapons.State);
            AssertNoExceptions();
        }

        [Fact]
        public void Reload_takes_the_time_of_its_level_and_refills_the_magazine()
        {
            // At reload level 3 the reload takes 2.0 − 0.2 × 2 = 1.6 s.
            var s = Armed(EWeaponId.Pistol, levelReloading: 3);   // 2.0 s - 0.2 s per level above 1
            s.input.button_Reload();
            Assert.Equal(EWeaponState.Idle, s.weapons.State);     // full magazine: no reload
            s.input.button_SetStateFiringStart();
            Step(1);
            Assert.Equal(EWeaponState.Idle, s.weapons.State);     // single shot weapon goes back to idle
            Assert.Equal("11", s.ammoText.text);
            s.input.button_Reload();
            Assert.Equal(EWeaponState.Reloading, s.weapons.State);
            s.input.button_SetStateFiringStart();
            Assert.Equal(EWeaponState.Reloading, s.weapons.State); // no attack while reloading
            Step(15);
            // The 1.6 s reload is still running after 15 steps and is done after 17.
            Assert.Equal(EWeaponState.Reloading, s.weapons.State);
            Step(2);
            Assert.Equal(EWeaponState.Idle, s.weapons.State);
            Assert.Equal("12", s.ammoText.text);

            // with a limited reserve a reload takes from it only the rounds the magazine lacks
            Set(s.weapons.ActualWeapon, "useMaximal", true);
            s.input.button_SetStateFiringStart();
            Step(1);
            Assert.Equal("11 / 120", s.ammoText.text);
            s.input.button_Reload();
            Step(17);
            // One round was fired, so the reload takes one round from the reserve: 11 / 120
            // becomes 12 / 119.
            Assert.Equal("12 / 119", s.ammoText.text);
            AssertNoExceptions();
        }

        [Fact]
        public void Escape_pauses_the_game_and_the_scroll_wheel_moves_the_sniper_slider()
        {
            var s = StartGame();
            s.hud.EnableAimSlider(true);
            Input.SetAxis("Mouse ScrollWheel", -1f);
            Step(2);
            Input.SetAxis("Mouse ScrollWheel", 0f);
            // The wheel moves the slider only while the aim slider is enabled, and disabling it
            // resets the value to 0.
            Assert.Equal(0.2f, s.sniperSlider.value, 3);
            s.hud.EnableAimSlider(false);
            Assert.Equal(0f, s.sniperSlider.value);
            Input.SetAxis("Mouse ScrollWheel", -1f);
            Step(1);
            Input.SetAxis("Mouse ScrollWheel", 0f);
            Assert.Equal(0f, s.sniperSlider.value);                // not interactable: the wheel is ignored

            Input.SetKey(KeyCode.Escape, true);
            Step(1);
            Input.SetKey(KeyCode.Escape, false);
            Assert.True(s.game.isGamePaused);
            Assert.True(s.pauseMenu.activeSelf);
            // Pausing stops time and shows the pause menu.
            Assert.Equal(0f, Time.timeScale);
            s.input.button_SetStateFiringStart();
            Assert.Equal(EWeaponState.Idle, s.weapons.State);      // weapons are off while paused
            AssertNoExceptions();
        }

        // No melee weapon is a shop item, so the map's melee shop multiplier (400 on the Hospital map, level 11) never applies.
        [Fact]
        public void Melee_hits_on_the_animation_event_and_tools_hit_at_once()
        {
            var s = Armed(EWeaponId.Hammer, level: 11);
            // The Hammer's 920 damage below shows that this 400 multiplier is not applied.
            Assert.Equal(400, s.game.levelController.GetMapInfoForCurrentMap().meleeShopDamageMultiplier);
            var prop = Prop(new Vector3(0, 0, 1.5f), 10000);
            // A second prop off to the side at 8 m is out of the swing's reach and stays
            // untouched.
            var far = Prop(new Vector3(5, 0, 8), 10000);
            s.input.button_SetStateFiringStart();
            Step(1);
            Assert.Equal(10000, Get<int>(prop, "currentHealth"));    // the swing starts, the hit comes with the animation event
            Call(s.weapons.ActualWeapon, "animation_Attack");
            Assert.Equal(10000 - 920, Get<int>(prop, "currentHealth"));
            Assert.Equal(10000, Get<int>(far, "currentHealth"));
            // One hit is counted and none of them as successful.
            Assert.Equal((1, 0), (s.player.gameplayAnalyzer.Hits, s.player.gameplayAnalyzer.SuccesfullHits));
            AssertNoExceptions();
            // The world is cleared so that the second weapon gets a fresh scene.
            Clear();

            s = Armed(EWeaponId.AxePro);
            prop = Prop(new Vector3(0, 0, 1.5f), 10000);
            s.input.button_SetStateFiringStart();
            Step(1);
            // AxePro hits in the same frame as the fire press, with no animation event, for 4000.
            Assert.Equal(10000 - 4000, Get<int>(prop, "currentHealth"));
            AssertNoExceptions();
        }

        [Fact]
        public void Sniper_zoom_follows_the_slider_aiming_field_of_view_and_sensitivity()
        {
            // One sniper ammo item gives the quick bar a sniper button to press.
            var s = StartGame(items: 1);
            Step(1);
            var quickBar = Get<System.Collections.Generic.Dictionary<EShopItemID, CQuickBarButton>>(s.hud.gameQuickBar, "quickBarButtonsDictionary");
            Get<UnityEngine.UI.Button>(quickBar[EShopItemID.SniperAmmo], "button").onClick.Invoke();
            // Six steps let the switch to the sniper finish.
            Step(6);
            float sensitivity = s.touch.m_MouseLook.XSensitivity;
            s.sniperSlider.value = 0.1f;
            // Any slider value above 0 puts the weapon into aiming; back at 0 it stops aiming.
            Step(1);
            Assert.True(s.weapons.IsAiming);
            s.sniperSlider.value = 0.5f;
            // The field of view goes from 50 at slider 0 to 1 at slider 1: 50 − 49 × 0.5 = 25.5.
            Assert.Equal(25.5f, s.camera.fieldOfView, 3);                        // 50 -> 1 over the slider
            // At half zoom the look sensitivity must have dropped by at least about 2.75 times.
            Assert.True(s.touch.m_MouseLook.XSensitivity < sensitivity / 2.75f * 1.01f);
            s.sniperSlider.value = 0f;
            Step(1);
            Assert.False(s.weapons.IsAiming);
            AssertNoExceptions();
        }

        [Fact]
        public void Weapon_lights_follow_the_quality_setting()
        {
            var s = StartGame();
            var flash = s.weapons.ActualWeapon.transform.Find("Flash").gameObject;
            ZK.settings.Quality = 0;
            // Changing the quality alone does nothing until the lights are reset: quality 0 hides
            // the weapon's Flash and quality 2 shows it.
            s.weapons.ResetLightsSettingsOfWeapons();
            Assert.False(flash.activeSelf);
            ZK.settings.Quality = 2;
            s.weapons.ResetLightsSettingsOfWeapons();
            Assert.True(flash.activeSelf);
            AssertNoExceptions();
        }
    }
}
