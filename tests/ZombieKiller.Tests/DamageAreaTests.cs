using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class DamageAreaTests : WorldTest
    {
        // An enemy prefab whose collider takes area damage (CDamageHandlerFromHittable) for its main damage handler.
        private static GameObject Enemy(EEnemyType type, System.Type cls)
        {
            GameObject prefab = BuildEnemyPrefab(type, cls);
            // The area handler is pointed at this prefab's own main handler, so damage reaching
            // the collider comes off the enemy's lives.
            Set(prefab.AddComponent<CDamageHandlerFromHittable>(), "mainDamageHandler", prefab.GetComponent<CMainDamageHandler>());
            return prefab;
        }

        /// <summary>
        /// This body has no hittable component, so the test checks only its velocity and never any
        /// damage.
        /// </summary>
        private static Rigidbody Crate(Vector3 at)
        {
            var go = new GameObject("Crate");
            go.AddComponent<BoxCollider>();
            go.transform.position = at;
            return go.AddComponent<Rigidbody>();
        }

        [Fact]
        public void Grenade_damages_and_pushes_what_is_in_range_falling_off_with_distance()
        {
            // The grenade is taken from the throwables pool, so the pool needs a grenade prefab
            // before Get is called.
            SetPoolPrefabs(CSingleton<CZombieKiller>.Instance.poolManager.Throwables, PlayerBuilders.GrenadePrefab());
            // level 0 (Church, grenade multiplier 1): one Burned (100 lives) at spawn point 1
            CGameController game = StartLevel(0, 2, Enemy(EEnemyType.Burned, typeof(CEnemy)));
            // The grenade needs a floor to land on, because its fuse starts only on the first
            // contact.
            var floor = new GameObject("Floor");
            floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            floor.transform.position = new Vector3(0, -0.5f, 0);
            CEnemyBase enemy = game.enemyManager.enemies[0];
            Vector3 at = enemy.transform.position + new Vector3(-5f, 0f, 0f);
            // near is about 3 m from the grenade and far about 14 m, which is past the 12 m range
            // of the falloff below.
            CHittableObject near = WeaponTests.Prop(at + new Vector3(0, 0.5f, 3f), 50), far = WeaponTests.Prop(at + new Vector3(0, 0.5f, -14f), 50);
            // The crate sits on the side away from the enemy, so its push shows as negative x;
            // farCrate is 20 m out.
            Rigidbody crate = Crate(at + new Vector3(-3f, 0.5f, 0)), farCrate = Crate(at + new Vector3(-20f, 0.5f, 0));

            // thrown as the grenade weapon throws it: from the pool, its config's damage, fuse and forces
            var config = (CConfigPlayerWeaponThrowable)CSingleton<CZombieKiller>.Instance.WeaponDataManager.configPlayerWeaponDic[EWeaponId.Grenade];
            CGrenade grenade = CSingleton<CZombieKiller>.Instance.poolManager.Throwables.Get<CThrowablePoolId>((int)EThrowable.Grenade).GetComponent<CGrenade>();
            grenade.transform.position = at + Vector3.up * 0.3f;
            grenade.InitializeGrenade(config.damage, config.groundContactExplosionTime, config.hitForce, config.hitForceItems);
            grenade.gameObject.SetActive(true);
            grenade.GetComponent<Rigidbody>().velocity = Vector3.down; // lands, the fuse starts on the first contact
            MeshRenderer mesh = grenade.GetComponent<MeshRenderer>();
            float landed = -1f;
            // 200 steps of 0.02 s give the grenade up to 4 s to land and explode; the loop ends as
            // soon as the mesh hides.
            for (int i = 0; i < 200 && mesh.enabled; i++)
            {
                Step(1, 0.02f);
                // The landing time is the first frame the body sleeps, and the fuse is measured
                // from then to one decimal.
                if (landed < 0 && grenade.GetComponent<Rigidbody>().IsSleeping()) landed = Time.time;
            }
            Assert.False(mesh.enabled); // exploded
            Assert.Equal(2f, Time.time - landed, 1);
            Assert.True(Get<Light>(grenade, "lightFlash").enabled);

            // the enemy 5 m away: (12 - 5) / 12 of the damage, pushed away from the grenade
            float distance = Vector3.Distance(grenade.transform.position, enemy.transform.position);
            Assert.InRange(distance, 4.5f, 5.5f); // it may have started walking
            // (int) truncates: at exactly 5 m, a damage of 120 takes 70 lives and leaves 30.
            Assert.Equal(100 - (int)((12f - distance) / 12f * config.damage), enemy.damageHandler.CurrentHealth());
            Assert.True(enemy.isAlive);
            // The grenade lies on the -x side of the enemy, so a push away from it gives a
            // positive x velocity.
            Assert.True(enemy.damageHandler.rigidBody.velocity.x > 0f);
            // Only the enemy counts as a hit; the destroyed prop and the pushed crate leave this
            // at 1.
            Assert.Equal(1, Get<int>(game.hud.evaluationController, "numberOfHits"));
            // props: destroyed in range, untouched out of range; loose bodies pushed in range only
            Assert.True(near.destroyed);
            Assert.False(far.destroyed);
            Assert.Equal(50, Get<int>(far, "currentHealth"));
            Assert.True(crate.velocity.x < 0f);
            Assert.Equal(Vector3.zero, farCrate.velocity);

            // 60 steps of 0.1 s make 6 s, which is past the 5 s return time.
            Step(60, 0.1f); // back to the throwables pool after 5 s
            Assert.False(grenade.gameObject.activeSelf);
            // The mesh is shown again on return, so the next grenade taken from the pool is
            // visible.
            Assert.True(mesh.enabled);
            AssertNoExceptions();
        }

        // An explosive barrel as the map holds it: mesh, collider, body, its explosion and destroyed-barrel objects, flash and particles.
        private static CExplosiveBarrel Barrel(Vector3 at)
        {
            var go = new GameObject("Barrel");
            // The object stays inactive while its fields are filled, so its components are set up
            // on activation with every reference in place.
            go.SetActive(false);
            go.transform.position = at;
            go.AddComponent<MeshRenderer>();
            go.AddComponent<MeshCollider>();
            go.AddComponent<Rigidbody>();
            CExplosiveBarrel barrel = go.AddComponent<CExplosiveBarrel>();
            Set(barrel, "lightFlash", go.AddComponent<Light>());
            foreach (string f in new[] { "explosionSmokeParticles", "explosionSparksParticles", "explosionParticles", "explosionShockwaveParticles" })
            {
                var ps = new GameObject(f);
                ps.transform.SetParent(go.transform, false);
                Set(barrel, f, ps.AddComponent<ParticleSystem>());
            }
            foreach (string f in new[] { "explosionPrefab", "destroyedBarrelPrefab" })
            {
                var child = new GameObject(f);
                // These children start hidden; the test expects the destroyed-barrel one to be
                // shown after the explosion.
                child.SetActive(false);
                child.transform.SetParent(go.transform, false);
                Set(barrel, f, child.transform);
            }
            go.SetActive(true);
            return barrel;
        }

        [Fact]
        public void Shot_barrel_explodes_once_damaging_enemies_and_props_in_range_and_setting_off_a_near_barrel()
        {
            // level 12 (Hospital, barrel multiplier 400): a Surgery (190 lives) at spawn point 2
            CGameController game = StartLevel(12, 3, Enemy(EEnemyType.Surgery, typeof(CEnemySurgery)));
            CEnemyBase enemy = game.enemyManager.enemies[0];
            // The first barrel is 7 m from the enemy. The second is 4 m from the first but 11 m
            // from the enemy. The far prop is 12 m out, past the 10 m barrel range.
            Vector3 at = enemy.transform.position + new Vector3(-7f, 0f, 0f);
            CExplosiveBarrel barrel = Barrel(at), second = Barrel(at + new Vector3(-4f, 0f, 0f));
            CHittableObject far = WeaponTests.Prop(at + new Vector3(0f, 0f, -12f), 50);

            float shot = Time.time;
            // A single point of damage is enough to start the barrel's random fuse.
            barrel.RecieveHit(1, Vector3.back, 100f); // a shot
            MeshRenderer mesh = barrel.GetComponent<MeshRenderer>();
            // 20 steps of 0.02 s make 0.4 s, which covers the longest fuse of 0.25 s.
            for (int i = 0; i < 20 && mesh.enabled; i++) Step(1, 0.02f);
            Assert.False(mesh.enabled);
            // The upper bound allows one extra step, because the explosion is only seen at step
            // granularity.
            Assert.InRange(Time.time - shot, Get<float>(barrel, "randomTime"), 0.25f + 0.02f); // after a random 0.05 - 0.25 s
            Assert.True(Get<Transform>(barrel, "destroyedBarrelPrefab").gameObject.activeSelf);
            Assert.True(barrel.GetComponent<Rigidbody>().isKinematic);

            // the enemy about 7 m away: (10 - 7) / 10 of 400, pushed away
            float distance = Vector3.Distance(at, enemy.transform.position);
            Assert.InRange(distance, 6.5f, 7.5f);
            // At exactly 7 m, 3/10 of 400 is 120, which leaves 70 of the 190 lives.
            Assert.Equal(190 - (int)((10f - distance) / 10f * 400), enemy.damageHandler.CurrentHealth());
            Assert.True(enemy.damageHandler.rigidBody.velocity.x > 0f);
            Assert.False(far.destroyed);
            Assert.Equal(50, Get<int>(far, "currentHealth"));
            // the barrel 4 m away was hit and goes off in turn; the first one does not explode twice
            Assert.True(Get<bool>(second, "explode"));
            // 15 steps of 0.02 s make 0.3 s, past the second barrel's longest fuse.
            Step(15, 0.02f);
            Assert.False(second.GetComponent<MeshRenderer>().enabled);
            Assert.True(Get<Transform>(second, "destroyedBarrelPrefab").gameObject.activeSelf);
            int health = enemy.damageHandler.CurrentHealth();
            // A hit on a barrel that has already exploded must cost the enemy no further lives.
            barrel.RecieveHit(1);
            Step(15, 0.02f);
            Assert.Equal(health, enemy.damageHandler.CurrentHealth());
            AssertNoExceptions();
        }
    }
}
