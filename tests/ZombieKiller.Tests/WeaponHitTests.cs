using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class WeaponHitTests : WorldTest
    {
        private static CZombieKiller ZK => CSingleton<CZombieKiller>.Instance;

        // The level's game scene with the player's weapons (built as their prefabs hold them), the bullet-trail pool and one enemy
        // whose body and head parts carry their hit colliders (the model's ragdoll colliders): the body in front of the capsule, the head above it.
        private static (CGameController game, CEnemyBase enemy) Fight(int level, EEnemyType type, System.Type cls, params EWeaponId[] weapons)
        {
            ZK.selectedWeaponsForGame = weapons;
            SetPoolPrefabs(ZK.poolManager.Projectile, BossTestsKit.PoolPrefab<CProjectilePoolId>(EProjectile.Base, typeof(TrailRenderer), typeof(Rigidbody)));
            BossTestsKit.BloodPools();
            GameObject prefab = BuildEnemyPrefab(type, cls, 1);
            CMainDamageHandler dh = prefab.GetComponent<CMainDamageHandler>();
            BoxCollider body = dh.pdh_Body.gameObject.AddComponent<BoxCollider>();
            body.center = new Vector3(0, 0, 0.7f);
            body.size = new Vector3(1.6f, 1.6f, 0.2f);
            dh.pdh_Head.gameObject.AddComponent<BoxCollider>().center = new Vector3(0, 1.4f, 0);
            CGameController game = BossTestsKit.Fight(level, prefab);
            var floor = new GameObject("Floor");   // the map's ground under the player
            floor.transform.position = new Vector3(0, -1.5f, 0);
            floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            return (game, BossTestsKit.Spawn(game, type));
        }

        // Puts the enemy 2.5 m before the weapon so that the shot from the screen centre meets the part at the given height, then fires once.
        private static void Shoot(CGameController game, CEnemyBase enemy, float partHeight)
        {
            Vector3 origin = game.fpsCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
            Vector3 forward = game.playerController.weaponController.ActualWeapon.transform.forward;
            enemy.transform.position = origin + forward * 2.5f - Vector3.up * partHeight;
            enemy.transform.rotation = Quaternion.LookRotation(-forward);           // facing the player
            game.playerController.weaponController.SetState(EWeaponState.Attacking);
            Step(1);
            game.playerController.weaponController.SetState(EWeaponState.Idle);
            Step(25);                                      // the hit's push is over
        }

        [Fact]
        public void Shots_hit_body_and_head_by_weapon_level_shotgun_pellets_split_and_the_sniper_takes_the_map_multiplier()
        {
            ZK.weaponDataManager.GetPlayerWeaponData(EWeaponId.Revolver).levelDamage = 3;   // 20 + 5 per level above 1
            ZK.ShopItemDataManager.GetPlayerShopItemData(EShopItemID.SniperAmmo).count = 2;
            // level 11: Hospital, sniper damage x200; the Bellhop has 20000 lives
            var (game, enemy) = Fight(11, EEnemyType.Bellhop, typeof(CEnemyBellhop), EWeaponId.Revolver, EWeaponId.Shotgun);
            CFPSWeaponController weapons = game.playerController.weaponController;
            Shoot(game, enemy, 0f);
            Assert.Equal(20000 - 30, enemy.damageHandler.CurrentHealth());
            Shoot(game, enemy, 1.4f);
            Assert.Equal(20000 - 30 - 60, enemy.damageHandler.CurrentHealth());      // headshot: doubled

            weapons.SwitchToWeapon(1, () => { });
            Step(6);
            Shoot(game, enemy, 0f);
            Assert.Equal(20000 - 90 - 8 * 15, enemy.damageHandler.CurrentHealth()); // 120 split over 8 pellets
            Assert.Equal((10, 1), (Get<int>(game.hud.evaluationController, "numberOfHits"), Get<int>(game.hud.evaluationController, "numberOfHeadshots")));

            weapons.SwitchToWeapon(weapons.sniperWeaponIndex, () => { });
            Step(6);
            Shoot(game, enemy, 0f);
            Assert.Equal(20000 - 210 - 200 * 100, enemy.damageHandler.CurrentHealth());
            Assert.False(enemy.isAlive);
            Assert.Equal(11, game.playerController.gameplayAnalyzer.SuccesfullShots);
            AssertNoExceptions();
        }

        // The reload state's behaviour in the weapon's animator controller plays the reload sound on entering the state, or on leaving it.
        [Fact]
        public void Reload_state_plays_the_reload_sound_on_enter_or_on_exit()
        {
            BossTestsKit.Sounds((typeof(CGameReloadingClip), "soundType", EGameReloadingSounds.HandgunReload));
            var animator = new GameObject("Weapon").AddComponent<Animator>();
            var onEnter = ScriptableObject.CreateInstance<PlaySoundReloadOnStateZK>();
            Set(onEnter, "reloadingSoundsType", EGameReloadingSounds.HandgunReload);
            onEnter.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal("", BossTestsKit.Playing2D());
            onEnter.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal("HandgunReload", BossTestsKit.Playing2D());
            Step(20);

            var onExit = ScriptableObject.CreateInstance<PlaySoundReloadOnStateZK>();
            Set(onExit, "reloadingSoundsType", EGameReloadingSounds.HandgunReload);
            Set(onExit, "playOnStateEnter", false);
            onExit.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal("", BossTestsKit.Playing2D());
            onExit.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal("HandgunReload", BossTestsKit.Playing2D());
            AssertNoExceptions();
        }
    }
}
