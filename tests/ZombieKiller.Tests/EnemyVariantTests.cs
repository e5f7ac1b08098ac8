/*
 * Checks the attack behaviour of enemy types fought on level 12: melee swing sides, runners
 * opening on the hit layer, the clown's lunge, the worm's crawl, the mole rat's dig-out, the
 * terrorist's blast and the shooters' hit chances. Prefabs come from BuildEnemyPrefab and
 * BossTestsKit. Clip events are fired by hand with Call or SendMessage, and Random.InitState fixes
 * the random choices of the seeded facts.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class EnemyVariantTests : WorldTest
    {
        [Fact]
        public void Melee_attackers_swing_left_or_right_and_hit_the_player()
        {
            CGameController game = BossTestsKit.Fight(12, BuildEnemyPrefab(EEnemyType.Prisoner, typeof(CEnemyPrisoner)));
            CEnemyBase prisoner = BossTestsKit.Spawn(game, EEnemyType.Prisoner);
            // Collects the Attack_type values seen while attacking; the loop ends once two
            // distinct values turn up or 600 steps pass.
            var sides = new System.Collections.Generic.HashSet<float>();
            int health = game.playerController.health;
            for (int i = 0; i < 600 && sides.Count < 2; i++)
            {
                Step(1);
                // HitPlayer is called on every step that has the Attack flag set, so the player
                // can take several hits.
                if (prisoner._animator.GetBool("Attack")) { sides.Add(prisoner._animator.GetFloat("Attack_type")); Call(prisoner, "HitPlayer"); }
            }
            // A SortedSet makes the check independent of which side came first; exactly -1 and 1
            // must appear.
            Assert.Equal(new[] { -1f, 1f }, new System.Collections.Generic.SortedSet<float>(sides));
            Assert.True(game.playerController.health < health);
            AssertNoExceptions();
        }

        // Steps until the enemy has attacked n times; returns the Attack_type 0.6 s after each attack (it may tween 0.5 s).
        private static List<float> Attacks(CEnemyBase enemy, int n, System.Action onAttack = null)
        {
            // One value is collected per attack. The list comes back shorter than n if 1200 steps
            // run out first.
            var types = new List<float>();
            // was holds the previous step's Attack flag, so an attack that stays on over many
            // steps counts once, on its rising edge.
            bool was = false;
            for (int i = 0; i < 1200 && types.Count < n; i++)
            {
                Step(1, 0.05f);
                bool now = enemy._animator.GetBool("Attack");
                // onAttack is called on the rising edge, before the twelve steps; the value read
                // after them is the one recorded.
                if (now && !was) { onAttack?.Invoke(); Step(12, 0.05f); types.Add(enemy._animator.GetFloat("Attack_type")); }
                was = now;
            }
            return types;
        }

        [Fact]
        public void Other_melee_attackers_swing_both_sides_and_runners_open_on_the_hit_layer()
        {
            // Eight types are spawned in turn in the same fight. Runner and FootballPlayer are
            // held to a different pattern below.
            var kinds = new (EEnemyType type, System.Type cls)[] { (EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby)), (EEnemyType.PrisonerPro, typeof(CEnemyPrisonerPro)),
                (EEnemyType.Doctor, typeof(CEnemyDoctor)), (EEnemyType.Industrial, typeof(CEnemyIndustrial)), (EEnemyType.Bellhop, typeof(CEnemyBellhop)),
                (EEnemyType.Scorpion, typeof(CEnemyScorpion)), (EEnemyType.Runner, typeof(CEnemyRunner)), (EEnemyType.FootballPlayer, typeof(CEnemyFootballPlayer)) };
            CGameController game = BossTestsKit.Fight(12, System.Array.ConvertAll(kinds, k => BuildEnemyPrefab(k.type, k.cls, 1)));
            foreach (var k in kinds)
            {
                CEnemyBase enemy = BossTestsKit.Spawn(game, k.type);
                int health = game.playerController.health, hits = 0;
                // The hits counter lets only the first attack call HitPlayer. One hit is enough to
                // show damage while twelve attacks are sampled.
                List<float> types = Attacks(enemy, 12, () => { if (hits++ == 0) Call(enemy, "HitPlayer"); });
                Assert.True(game.playerController.health < health, k.type + " hit");
                if (k.type == EEnemyType.Runner || k.type == EEnemyType.FootballPlayer)
                {
                    // first hit on the hit layer (swing 1), then the other swing
                    Assert.Equal(1f, types[0]);
                    // The hit layer weight is read after all twelve attacks and must still be 1.
                    Assert.Equal(1f, enemy.animatorController.GetAnimatorLayerWeight(EAnimationLayers.hitLayerLY));
                    // GetRange skips the first entry, and every later swing must be -1.
                    Assert.All(types.GetRange(1, types.Count - 1), t => Assert.Equal(-1f, t));
                }
                else Assert.True(types.Contains(-1f) && types.Contains(1f), k.type + ": " + string.Join(",", types));
                // Deactivating the enemy and resetting health to 100 keeps the next kind's health
                // check free of earlier hits.
                enemy.gameObject.SetActive(false);
                game.playerController.health = 100;
            }
            AssertNoExceptions();
        }

        [Fact]
        public void Clown_crawls_stands_when_hit_and_lunges_and_MiniWorm_crawls_while_moving()
        {
            Random.InitState(5);
            CGameController game = BossTestsKit.Fight(12, BuildEnemyPrefab(EEnemyType.Clown, typeof(CEnemyClown), 1), BuildEnemyPrefab(EEnemyType.MiniWorm, typeof(CEnemyMiniWorm), 1));
            Transform player = game.playerController.transform;
            CEnemyBase clown = BossTestsKit.Spawn(game, EEnemyType.Clown);
            CEnemyBase worm = BossTestsKit.Spawn(game, EEnemyType.MiniWorm);
            Step(30);
            Assert.True(!clown.isStanding && clown._animator.GetFloat("State") == 0f); // crawls once active
            Assert.True(!worm.isStanding && worm.movementController.isMoving);          // the worm crawls while moving
            clown.RecieveHit(EBodyPart.Body, 1);
            Assert.True(clown.isStanding);                                              // a hit makes it stand up
            // Both are moved 2.2 m from the player, the clown along z and the worm along x.
            clown.transform.position = player.position + new Vector3(0, 0, 2.2f);
            worm.transform.position = player.position + new Vector3(2.2f, 0, 0);
            float lunge = 0f;
            // Waits up to 30 steps of 0.05 s for the clown to prepare its attack; lunge only
            // serves as the loop's stop flag.
            for (int i = 0; i < 30 && lunge == 0f; i++) { Step(1, 0.05f); if (clown.isPreparedForAttack) lunge = Time.time; }
            Assert.Equal(1f, clown._animator.GetFloat("Attack_type"));
            Step(18, 0.05f); // the 1 s lunge tween ends 2.5 m before the player
            // 18 steps of 0.05 s are 0.9 s into the 1 s tween, so the distance must already lie
            // between 2.3 and 2.55 m, around the 2.5 m end.
            Assert.InRange(Vector3.Distance(clown.transform.position, player.position), 2.3f, 2.55f);
            Step(2, 0.05f);
            Assert.False(clown.isStanding);                                             // then moves back crawling
            // After the lunge, the attack range must be back to closeAttackRange.
            Assert.Equal(clown.closeAttackRange, clown.attackRange);
            Step(20, 0.05f);
            // After twenty more steps (1 s), the clown is more than 2.8 m away.
            Assert.True(Vector3.Distance(clown.transform.position, player.position) > 2.8f);
            Assert.True(worm.isStanding && !worm.movementController.isMoving);          // stopped at the player: stands
            AssertNoExceptions();
        }

        [Fact]
        public void Terrorist_runs_in_and_explodes_pushing_nearby_body_parts_and_MoleRat_digs_out()
        {
            Random.InitState(2);
            GameObject terroristPrefab = BuildEnemyPrefab(EEnemyType.Terrorist, typeof(CEnemyTerrorist), 1);
            // HitPlayer is expected to clone this object, which is later found by Unity's
            // "(Clone)" name suffix.
            Set(terroristPrefab.GetComponent<CEnemyTerrorist>(), "explosion", new GameObject("Explosion", true));
            GameObject prisonerPrefab = BuildEnemyPrefab(EEnemyType.Prisoner, typeof(CEnemyPrisoner), 1);
            // Every body part of the prisoner, inactive ones included, gets a BoxCollider before
            // the fight; the blast checks at the end expect the prisoner to be reached.
            foreach (CPartialDamageHandler part in prisonerPrefab.GetComponentsInChildren<CPartialDamageHandler>(true)) part.gameObject.AddComponent<BoxCollider>();
            CPoolManager pm = CSingleton<CZombieKiller>.Instance.poolManager;
            SetPoolPrefabs(pm.ExtraMapObjects, BossTestsKit.PoolPrefab<CExtraMapObjectId>(EExtraMapObjectId.DigoutDirt));
            CGameController game = BossTestsKit.Fight(12, terroristPrefab, prisonerPrefab, BuildEnemyPrefab(EEnemyType.MoleRat, typeof(CEnemyMoleRat), 1));
            Transform player = game.playerController.transform;

            // MoleRat: digs out for 3 s at half animation speed beside its rat hole.
            CEnemyBase mole = BossTestsKit.Spawn(game, EEnemyType.MoleRat);
            Assert.True(mole._animator.GetBool("Intro"));
            Assert.Equal(0.5f, mole._animator.speed);
            // activityStart must equal now plus 3 s to three decimals, the length of the dig-out.
            Assert.Equal(Time.time + 3f, mole.activityStart, 3);
            // The rat hole is the first child of its pool holder and must be active at the mole's
            // exact position.
            GameObject hole = pm.ExtraMapObjects.GetPoolHolder(CExtraMapObjectId.RatHole).GetChild(0).gameObject;
            Assert.True(hole.activeSelf);
            Assert.Equal(mole.transform.position, hole.transform.position);
            Step(10);
            Assert.False(mole._animator.GetBool("Intro"));
            Assert.False(mole.movementController.isMoving);
            // Until both clip events are fired by hand, the mole stays put. They restore an
            // animation speed of 1, and the mole must be moving three steps later.
            Call(mole, "animation_EndDigout"); Call(mole, "animation_Endintro"); // clip events
            Assert.Equal(1f, mole._animator.speed);
            Step(3);
            Assert.True(mole.movementController.isMoving);
            Step(25);
            Assert.False(hole.activeSelf); // back in the pool after 3 s

            // Terrorist: runs in to 1 m of the player, its hit blows it up and pushes the prisoner beside it.
            CEnemyBase terrorist = BossTestsKit.Spawn(game, EEnemyType.Terrorist);
            CEnemyBase prisoner = BossTestsKit.Spawn(game, EEnemyType.Prisoner);
            // Bounded at 400 steps, the loop waits for isPreparedForAttack, which marks the start
            // of the run-in.
            for (int i = 0; i < 400 && !terrorist.isPreparedForAttack; i++) Step();
            Step(11); // the 1 s run-in tween
            Assert.Equal(1f, Vector3.Distance(terrorist.transform.position, player.position), 1);
            int health = game.playerController.health;
            Assert.False(prisoner._animator.GetBool("Hit"));
            Call(terrorist, "HitPlayer"); // clip event
            // The blast costs the player 10 and kills the terrorist itself.
            Assert.Equal(health - 10, (int)game.playerController.health);
            Assert.False(terrorist.isAlive);
            // GameObject.Find only returns active objects, so the clone must be live.
            Assert.NotNull(GameObject.Find("Explosion(Clone)"));
            Assert.True(prisoner.isAlive);
            Assert.True(prisoner._animator.GetBool("Hit")); // its parts take the blast's hit (the game passes 0 damage)
            // A nonzero velocity shows that the prisoner's body was pushed.
            Assert.True(prisoner.damageHandler.rigidBody.velocity.magnitude > 0);
            AssertNoExceptions();
        }

        /// <summary>
        /// Adds a spawn point and an inactive muzzle child for each gun name. The Sheriff takes
        /// them as lists; every other shooter only gets the first of each.
        /// </summary>
        private static GameObject ShooterPrefab(EEnemyType type, System.Type cls, params string[] guns)
        {
            GameObject prefab = BuildEnemyPrefab(type, cls, 1);
            var spawnpoints = new List<Transform>(); var muzzles = new List<GameObject>();
            foreach (string gun in guns)
            {
                var point = new GameObject(gun + "Spawnpoint", true); point.transform.SetParent(prefab.transform, false);
                var muzzle = new GameObject(gun + "Muzzle", true); muzzle.transform.SetParent(prefab.transform, false); muzzle.SetActive(false);
                spawnpoints.Add(point.transform); muzzles.Add(muzzle);
            }
            Component c = prefab.GetComponent(cls);
            if (cls == typeof(CEnemySheriff)) { Set(c, "bulletSpawnpoints", spawnpoints); Set(c, "pistolMuzzles", muzzles); }
            else { Set(c, "bulletSpawnpoint", spawnpoints[0]); Set(c, "pistolMuzzle", muzzles[0]); }
            return prefab;
        }

        [Fact]
        public void Shooters_hit_or_miss_the_player_by_their_hit_chance()
        {
            Random.InitState(3);
            CPoolManager pm = CSingleton<CZombieKiller>.Instance.poolManager;
            SetPoolPrefabs(pm.Projectile, BossTestsKit.PoolPrefab<CProjectilePoolId>(EProjectile.Base, typeof(Rigidbody), typeof(TrailRenderer)));
            CGameController game = BossTestsKit.Fight(12, ShooterPrefab(EEnemyType.Soldier, typeof(CEnemySoldier), "pistol"),
                ShooterPrefab(EEnemyType.Sheriff, typeof(CEnemySheriff), "left", "right"), ShooterPrefab(EEnemyType.Trenchcoat, typeof(CEnemyTrenchcoat), "pistol"));
            CPlayerController player = game.playerController;
            Transform bullets = pm.Projectile.GetPoolHolder(CProjectilePoolId.Bullet);

            // Soldier: a burst of 5 bullets, each hits by its hit chance (1, then 0).
            CEnemyBase soldier = BossTestsKit.Spawn(game, EEnemyType.Soldier);
            // A hit chance of 1 makes every bullet of the burst hit, and the five of them must
            // bring health to 50.
            Set(soldier, "hitChance", 1f);
            Step(20);
            soldier.SendMessage("ShootAtPlayer"); // clip event
            Assert.True(Get<GameObject>(soldier, "pistolMuzzle").activeSelf);
            Assert.True(bullets.GetChild(0).gameObject.activeSelf);
            Step(5);
            Assert.Equal(50, (int)player.health);
            // With a hit chance of 0, no bullet hits, health holds at 50, and the muzzle is
            // inactive again ten steps later.
            Set(soldier, "hitChance", 0f);
            Step(10);
            soldier.SendMessage("ShootAtPlayer");
            Step(10);
            Assert.Equal(50, (int)player.health);
            Assert.False(Get<GameObject>(soldier, "pistolMuzzle").activeSelf);

            // Sheriff: one shot from either hand, a hit when the aim lands within hitOffset of the head.
            CEnemyBase sheriff = BossTestsKit.Spawn(game, EEnemyType.Sheriff);
            // With no miss offset, the single shot hits and takes health from 50 to 40. An offset
            // of 5 must miss.
            Set(sheriff, "missOffset", 0f);
            Step(20);
            sheriff.SendMessage("ShootAtPlayer");
            Assert.Equal(40, (int)player.health);
            Set(sheriff, "missOffset", 5f);
            Step(10);
            sheriff.SendMessage("ShootAtPlayer");
            Assert.Equal(40, (int)player.health);
            // Even on a miss, at least one hand's muzzle is active.
            Assert.Contains(Get<List<GameObject>>(sheriff, "pistolMuzzles"), m => m.activeSelf);

            // Trenchcoat: walks to its spawn point's walk point, crouches, then attacks by its own cycle and shoots.
            var walkPoint = new GameObject("walkpoint").AddComponent<CWalkPoint>();
            walkPoint.transform.position = new Vector3(10, 0, 20);
            // The walk point is added to the first spawn point in the map's list; the Trenchcoat
            // must end up within 1 m of it.
            Get<List<CSpawnPoint>>(game.mapController, "spawnPoints")[0].assignedWalkPoints.Add(walkPoint);
            CEnemyBase coat = BossTestsKit.Spawn(game, EEnemyType.Trenchcoat);
            Set(coat, "hitChance", 1f);
            // Health is reset to 100 so the Trenchcoat's burst can again be checked against 50.
            player.health = 100;
            bool attacked = false;
            for (int i = 0; i < 300 && !attacked; i++) { Step(); attacked = coat._animator.GetBool("Attack"); }
            Assert.True(attacked);
            Assert.True(Vector3.Distance(coat.transform.position, walkPoint.transform.position) < 1f);
            coat.SendMessage("animation_ShootAtPlayer");
            Step(5);
            Assert.Equal(50, (int)player.health);
            Set(coat, "hitChance", 0f);   // every bullet misses
            Step(20);
            coat.SendMessage("animation_ShootAtPlayer");
            // lastShootAtPlayer equals this step's time, which shows the shot went out even though
            // every bullet misses.
            Assert.Equal(Time.time, Get<float>(coat, "lastShootAtPlayer")); // the burst is fired
            Step(5);
            Assert.Equal(50, (int)player.health);
            AssertNoExceptions();
        }
    }
}
