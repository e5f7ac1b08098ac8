/*
 * Runs boss enemies through whole fights. Each fact builds enemy prefabs with LevelBuilders and
 * local helpers, opens a level with BossTestsKit.Fight and spawns the boss. It then advances the
 * world with Step and fires animation events by name with Call. The assertions follow each boss's
 * special moves and then its death: death sound, boss blood patch, kinematic body, sinking and
 * return to the pool. Kill deals the remaining health plus one to the body. DeathSound tells
 * whether a death clip plays 2D on the manager or 3D on the boss. Every fact ends with
 * AssertNoExceptions.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class BossTests : WorldTest
    {
        // The UI prefab of the spider's web: CSpiderWeb with its pulse and hint hand, 3 taps to tear.
        private static GameObject WebPrefab()
        {
            var web = new GameObject("SpiderWeb", true);
            web.AddComponent<RectTransform>();
            var hand = new GameObject("HintHand", true);
            hand.transform.SetParent(web.transform, false);
            CSpiderWeb sw = web.AddComponent<CSpiderWeb>();
            Set(sw, "scaler", web.AddComponent<CScaleAnimationComponent>());
            Set(sw, "hintHand", hand);
            Set(sw, "lives", 3);
            return web;
        }

        [Fact]
        public void Spider_throws_its_web_onto_the_hud_and_each_tap_takes_a_life_until_controls_return()
        {
            GameObject prefab = BuildEnemyPrefab(EEnemyType.BossSpider, typeof(CEnemyBossSpider), 1);
            Set(prefab.GetComponent<CEnemyBossSpider>(), "spiderWeb", WebPrefab());
            CSoundManager sm = CSingleton<CZombieKiller>.Instance.soundManager;
            // Game and Fight tracks are loaded from Audio/ under their enum names, so the later
            // switch is checked by clip name.
            Set(sm, "musicClips", System.Array.ConvertAll(new[] { EMusicClip.Game, EMusicClip.Fight }, id => {
                var m = ScriptableObject.CreateInstance<CAudioMusicClip>(); Set(m, "musicId", id); Set(m, "clip", Resources.Load<AudioClip>("Audio/" + id)); return (SolvoTix.Audio.CAudioMusicClipBase)m; }));
            BossTestsKit.Sounds();
            CGameController game = BossTestsKit.Fight(79, prefab);
            // Spawning the spider must activate the inactive viscera object and switch off the
            // intact floor, which starts out active. It must also set FloorAction on the middle
            // object's animator.
            var floor = new List<GameObject> { new GameObject("viscera"), new GameObject("floor"), new GameObject("intact floor") };
            floor[0].SetActive(false);
            floor[1].AddComponent<Animator>();
            game.mapController.interactableObjects = floor;
            CEnemyBase spider = BossTestsKit.Spawn(game, EEnemyType.BossSpider);
            Assert.True(floor[0].activeSelf && !floor[2].activeSelf);
            Assert.True(floor[1].GetComponent<Animator>().GetBool("FloorAction"));
            Step(20);

            Call(spider, "HitPlayer"); // animation event of the web throw
            Assert.True(game.hud.IsHudAffectedBy(EHudEffect.SpiderWeb));
            CSpiderWeb web = game.hud.GetComponentInChildren<CSpiderWeb>();
            Assert.NotNull(web);
            // The web takes away both the touch controller and the weapon controller until it is
            // torn.
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.False(game.playerController.weaponController.EnabledController);
            // A second throw while a web is up must not stack another one on the HUD.
            Call(spider, "HitPlayer");
            Assert.Single(game.hud.GetComponentsInChildren<CSpiderWeb>());

            web.button_WebClick();
            web.button_WebClick();
            Step();
            // web != null goes through UnityEngine.Object equality, which treats a destroyed
            // object as null. Two taps with a step after them must leave the web alive and the
            // controls still locked.
            Assert.True(web != null);
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            web.button_WebClick();
            Step();
            // The third tap uses up the last of the three lives. After a step the web is
            // destroyed, the HUD effect is cleared and both controllers are back.
            Assert.True(web == null);
            Assert.False(game.hud.IsHudAffectedBy(EHudEffect.SpiderWeb));
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.True(game.playerController.weaponController.EnabledController);

            // Death: the fight music (started by the spider round) stops, the upper layers fade, it sinks only after its death clip.
            sm.StartFightMusicWithTween();
            Step(20);
            AudioSource music = Get<AudioSource>(sm, "musicSource");
            Assert.Equal("Fight", music.clip.name);
            // Layers 2 to 4 are forced to full weight so the death can be seen dropping each of
            // them to 0.
            foreach (int layer in new[] { 2, 3, 4 }) spider._animator.SetLayerWeight(layer, 1f);
            // The height is saved to prove the body doesn't sink before the death animation's end
            // event.
            float y = spider.transform.position.y;
            Kill(spider);
            Step(20);
            Assert.Equal("Game", music.clip.name);
            Assert.All(new[] { 2, 3, 4 }, l => Assert.Equal(0f, spider._animator.GetLayerWeight(l)));
            Assert.Equal(y, spider.transform.position.y);
            Call(spider, "animation_DeathAnimationEnd");
            Step(10);
            // Only after the end event does the body go down, by more than 0.5 m within 10 steps.
            Assert.True(spider.transform.position.y < y - 0.5f);
            Step(12);
            Assert.False(spider.gameObject.activeSelf); // 2 m down over 2 s, back in the pool
            AssertNoExceptions();
        }
            // The priest's prefab: its head (a collider the survivors aim at), the survivors' shooting group 10 m in front of it, the victim and his head.
        private static GameObject PriestPrefab()
        {
            GameObject prefab = BuildEnemyPrefab(EEnemyType.BossPriest, typeof(CEnemyBossPriest), 1);
            CMainDamageHandler dh = prefab.GetComponent<CMainDamageHandler>();
            // The head sits 1.7 m up and gets a box collider, so the survivors' shots have
            // something to hit.
            dh.pdh_Head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
            dh.pdh_Head.gameObject.AddComponent<BoxCollider>();
            Set(dh, "deathBloodPosition", dh.pdh_Body.transform);
            GameObject Child(string name) { var c = new GameObject(name, true); c.transform.SetParent(prefab.transform, false); return c; }
            CGroupShootingEffect shooting = Child("Survivors").AddComponent<CGroupShootingEffect>();
            Transform group = Child("Group").transform;
            // The group stands at head height, 10 m along the prefab's local -z axis, well inside
            // the 30 m fire range set below.
            group.localPosition = new Vector3(0f, 1.7f, -10f);
            // ShootingGroup is a private nested type. It is created through reflection with its
            // non-public constructor. The array must have that element type, or it couldn't be
            // stored in shootingGroups.
            System.Type groupType = typeof(CGroupShootingEffect).GetNestedType("ShootingGroup", System.Reflection.BindingFlags.NonPublic);
            object g = System.Activator.CreateInstance(groupType, true);
            Set(g, "positionGroup", group);
            Set(g, "positionsTarget", new[] { dh.pdh_Head.transform });
            Set(g, "numberOfShooters", 3);
            Set(g, "radiusGroup", 0f);
            Set(g, "targetSpread", 0f);
            Set(g, "fireRange", 30f);
            System.Array groups = System.Array.CreateInstance(groupType, 1);
            groups.SetValue(g, 0);
            Set(shooting, "shootingGroups", groups);
            Set(shooting, "shootersHolder", group.gameObject);
            CEnemyBossPriest priest = prefab.GetComponent<CEnemyBossPriest>();
            priest.isBoss = true;
            Set(priest, "battleGroupShooting", shooting);
            Set(priest, "man", Child("Man"));
            Set(priest, "manHead", Child("ManHead"));
            return prefab;
        }

        // Level 9: the priest waits in a sleeper wave; its trigger spawns it and starts the cut scene.
        private static CEnemyBase PriestFight(out CGameController game)
        {
            // The projectile and blood pools exist before the fight, because the facts count the
            // tracers and patches taken from them.
            BossTestsKit.PoolGroup("projectiles", BossTestsKit.PoolPrefab<CProjectilePoolId>(EProjectile.Base, typeof(TrailRenderer), typeof(Rigidbody)));
            BossTestsKit.BloodPools();
            game = BossTestsKit.Fight(9, PriestPrefab());
            game.mapController.interactableObject = new GameObject("Roof").AddComponent<Animator>();
            // The 8 s clip length sets how long the cut scene keeps the controls locked.
            Set(game.specialRoundsManager.priestRound, "priestAnimation", new AnimationClip { m_Length = 8f });
            // A sleeper wave with one priest. Triggering the sleepers spawns it, and after one
            // step it is the first entry in the enemy list.
            var wave = new CWaveData(0f, EWaveType.Sleeper);
            wave.AddUnit(new CUnitData(EEnemyType.BossPriest, 0f, 1));
            game.enemyWaveController.waves.Add(wave);
            game.enemyManager.TriggerGeneratingSleepingEnemies();
            Step(1);
            return game.enemyManager.enemies[0];
        }

        [Fact]
        public void Priest_cut_scene_locks_the_controls_then_it_bites_the_victim_and_attacks()
        {
            CEnemyBase priest = PriestFight(out CGameController game);
            CPoolController blood = CSingleton<CZombieKiller>.Instance.poolManager.Blood;
            var touch = Get<CFPSTouchController>(game.playerController, "touchController");
            Step(25); // 2.6 s: the priest hits the church roof
            Assert.True(game.mapController.interactableObject.GetBool("RoofAction"));
            Step(5);  // 3.1 s: the cut scene
            Assert.False(touch.enabled);
            Assert.False(game.playerController.weaponController.EnabledController);
            Step(11);
            Assert.True(Get<Animator>(game.specialRoundsManager.priestRound, "playerHeadAnimator").GetBool("priest"));
            // At the 0.1 s per step the earlier comments imply, the cut scene starts near 3.1 s. 8
            // s of clip plus 1 s ends near 12.1 s, and the clock now stands at 12.2 s.
            Step(80); // clip length + 1 s
            Assert.True(touch.enabled);
            Assert.True(game.playerController.weaponController.EnabledController);

            // The roof action's end event starts the intro: the victim and his head are shown 31
            // steps later.
            Call(priest, "animation_RoofActionEnd");
            Step(31);
            GameObject man = Get<GameObject>(priest, "man"), head = Get<GameObject>(priest, "manHead");
            Assert.True(man.activeSelf && head.activeSelf);
            Step(35); // bitten off: 10 huge blood patches
            Assert.False(head.activeSelf);
            // Ten DeathBoss patches are taken at the bite. The man himself disappears 6 steps
            // after his head.
            Assert.Equal(10, BossTestsKit.Taken(blood, (int)EBlood.DeathBoss));
            Step(6);
            Assert.False(man.activeSelf);

            Call(priest, "animation_IntroActionEnd");
            Step(36);
            // Either flag passes the wait, but the next line demands the special attack.
            Assert.True(priest._animator.GetBool("Attack") || priest._animator.GetFloat("Attack_special") == 1f); // the first attack is the special one
            Assert.Equal(1f, priest._animator.GetFloat("Attack_special"));
            int health = game.playerController.health;
            Call(priest, "HitPlayer");
            // The special attack's hit costs the player exactly 25 health.
            Assert.Equal(health - 25, (int)game.playerController.health);
            AssertNoExceptions();
        }

        [Fact]
        public void Survivors_shoot_at_the_priest_without_counting_as_the_players_hits()
        {
            CEnemyBase priest = PriestFight(out CGameController game);
            CPoolController blood = CSingleton<CZombieKiller>.Instance.poolManager.Blood;
            int lives = priest.damageHandler.CurrentHealth();
            int taken = 0;
            // taken keeps the highest count seen over the 20 steps, so the check holds even if
            // patches go back to the pool before the loop ends.
            for (int i = 0; i < 20; i++) { Step(1); taken = System.Math.Max(taken, BossTestsKit.Taken(blood, (int)EBlood.HeadshotBoss)); }
            Assert.True(taken > 0); // the survivors' tracers hit the priest's head: blood
            Assert.True(BossTestsKit.Taken(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, (int)EProjectile.Base) > 0);
            // The survivors' hits leave the priest's health unchanged and add nothing to the
            // player's hit or headshot counts.
            Assert.Equal(lives, priest.damageHandler.CurrentHealth());
            Assert.Equal(0, Get<int>(game.hud.evaluationController, "numberOfHits"));
            Assert.Equal(0, Get<int>(game.hud.evaluationController, "numberOfHeadshots"));

            priest.damageHandler.pdh_Head.RecievePartialDamage(10, Vector3.forward, 0f, true); // the player's shot
            Assert.Equal(1, Get<int>(game.hud.evaluationController, "numberOfHits"));
            // One player hit on the head part counts once as a hit and once as a headshot.
            Assert.Equal(1, Get<int>(game.hud.evaluationController, "numberOfHeadshots"));
            AssertNoExceptions();
        }
            private static void Kill(CEnemyBase enemy)
        {
            enemy.damageHandler.pdh_Body.RecievePartialDamage(enemy.damageHandler.CurrentHealth() + 1, Vector3.forward, 0f, true);
        }

        [Fact]
        public void Priest_dies_with_boss_blood_stops_the_survivors_and_falls_back()
        {
            CEnemyBase priest = PriestFight(out CGameController game);
            CPoolController tracers = CSingleton<CZombieKiller>.Instance.poolManager.Projectile;
            Step(5);
            // Both positions are taken before the kill, so the retreat is measured against where
            // the priest stood when it died.
            Vector3 player = game.playerController.transform.position, at = priest.transform.position;
            Kill(priest);
            Assert.False(priest.isAlive);
            Assert.True(priest._animator.GetBool("Dead"));
            Assert.Equal(1, BossTestsKit.Taken(CSingleton<CZombieKiller>.Instance.poolManager.Blood, (int)EBlood.DeathBoss));
            Assert.Empty(game.enemyManager.enemies);
            Step(21);
            // After 21 steps the body must be more than 5 m farther from the player than it was at
            // death.
            Assert.True(Vector3.Distance(priest.transform.position, player) > Vector3.Distance(at, player) + 5f);
            Step(40);
            Assert.Equal(0, BossTestsKit.Taken(CSingleton<CZombieKiller>.Instance.poolManager.Blood, (int)EBlood.DeathBoss)); // back after 5.1 s
            Step(100); // the survivors' last volley, then silence
            // With the priest dead, the last volley's tracers have all gone back to the pool after
            // 100 steps. The 20 further steps prove that no new volley starts.
            Assert.Equal(0, BossTestsKit.Taken(tracers, (int)EProjectile.Base));
            Step(20);
            Assert.Equal(0, BossTestsKit.Taken(tracers, (int)EProjectile.Base));
            AssertNoExceptions();
        }

        [Fact]
        public void Worm_digs_out_throws_dirt_on_the_hud_then_bites_and_sinks_into_the_ground_when_dead()
        {
            // Only the dig and scream clips are installed, so Playing2D can report just these two.
            BossTestsKit.Sounds((typeof(CGameEnemyAdditionalClip), "additionalEnemySoundType", EGameEnemyAdditionalSounds.WormBossDig2D),
                (typeof(CGameEnemyAdditionalClip), "additionalEnemySoundType", EGameEnemyAdditionalSounds.WormBossScream2D));
            GameObject prefab = BuildEnemyPrefab(EEnemyType.BossWorm, typeof(CEnemyBossWorm), 1);
            prefab.GetComponent<CEnemyBase>().isBoss = true;
            Set(prefab.GetComponent<CMainDamageHandler>(), "deathBloodPosition", prefab.transform);
            // The worm reuses the web prefab as its dirt. That is why the HUD effect checked below
            // is SpiderWeb and the component counted is CSpiderWeb.
            Set(prefab.GetComponent<CEnemyBossWorm>(), "wormDirt", WebPrefab());
            // The 4 s intro clip is why the first special attack may not come before Time.time
            // reaches 4.
            Set(prefab.GetComponent<CEnemyBossWorm>(), "introAnimation", new AnimationClip { m_Length = 4f });
            BossTestsKit.BloodPools();
            CGameController game = BossTestsKit.Fight(110, prefab);
            game.playerController.transform.position = new Vector3(10f, 0f, 20f);
            CEnemyBase worm = BossTestsKit.Spawn(game, EEnemyType.BossWorm);
            Assert.True(worm._animator.GetBool("Intro"));
            Assert.Equal("WormBossDig2D", BossTestsKit.Playing2D());
            // The player stands at (10, 0, 20), so the worm must reach farther than 10 m from
            // where it dug out.
            Assert.True(worm.attackRange > 10f); // reaches the player from where it dug out
            int health = game.playerController.health;
            // Steps until the special attack flag is set, for at most 100 steps.
            for (int i = 0; i < 100 && worm._animator.GetFloat("Attack_special") < 1f; i++) Step(1);
            Assert.True(Time.time > worm.activityStart - 0.5f && Time.time >= 4f); // not before the intro clip ends
            Assert.Contains("WormBossScream2D", BossTestsKit.Playing2D());
            Call(worm, "HitPlayer"); // the dirt: special damage and the HUD covered
            // The dirt costs 40 health. The later bite takes 25 more, 65 in all.
            Assert.Equal(health - 40, (int)game.playerController.health);
            Assert.True(game.hud.IsHudAffectedBy(EHudEffect.SpiderWeb));
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            for (int i = 0; i < 100 && worm._animator.GetFloat("Attack_type") < 1f; i++) Step(1);
            Call(worm, "HitPlayer"); // while the dirt stays: a plain bite
            Assert.Equal(health - 65, (int)game.playerController.health);
            // The bite leaves the dirt alone: still exactly one cover on the HUD.
            Assert.Single(game.hud.GetComponentsInChildren<CSpiderWeb>());

            Kill(worm);
            Assert.True(worm.damageHandler.rigidBody.isKinematic);
            Call(worm, "animation_DeathAnimationEnd");
            Step(20);
            // After the end event and 20 steps the worm is more than 2 m below ground. Twenty-five
            // steps later it is inactive again.
            Assert.True(worm.transform.position.y < -2f);
            Step(25);
            Assert.False(worm.gameObject.activeSelf); // back in the enemy pool
            AssertNoExceptions();
        }
            [Fact]
        public void Boss4Hands_hurts_only_after_its_mini_game_is_lost_and_the_butcher_swings_both_sides()
        {
            // A fixed seed keeps the attack sides the same from run to run, so the 400-step bounds
            // hold.
            Random.InitState(3);
            CGameController game = BossTestsKit.Fight(173, BuildEnemyPrefab(EEnemyType.Boss4Hands, typeof(CEnemyBoss4Hands), 1),
                BuildEnemyPrefab(EEnemyType.BossButcher, typeof(CEnemyBossButcher), 1));
            game.playerController.transform.position = new Vector3(10f, 0f, 27f);
            CEnemyBase boss = BossTestsKit.Spawn(game, EEnemyType.Boss4Hands);
            int health = game.playerController.health;
            Step(45);
            Assert.False(boss._animator.GetBool("Attack")); // 5 s before it moves
            var sides = new HashSet<float>();
            // Every step with Attack set records the current side and fires the hit event, until
            // both sides have been seen.
            for (int i = 0; i < 400 && sides.Count < 2; i++)
            {
                Step(1);
                if (boss._animator.GetBool("Attack")) { sides.Add(boss._animator.GetFloat("Attack_type")); Call(boss, "HitPlayer"); }
            }
            Assert.Equal(2, sides.Count);
            // None of those hits hurt the player; the 25 damage comes only once the mini-game is
            // lost.
            Assert.Equal(health, (int)game.playerController.health); // its hits only start the mini-game
            boss.OnEndMiniGame(false); // the mini-game lost
            boss.OnAfterMiniGameLose();
            Assert.Equal(health - 25, (int)game.playerController.health);

            CEnemyBase butcher = BossTestsKit.Spawn(game, EEnemyType.BossButcher);
            sides.Clear();
            for (int i = 0; i < 400 && sides.Count < 2; i++)
            {
                Step(1);
                if (butcher._animator.GetBool("Attack")) sides.Add(butcher._animator.GetFloat("Attack_type"));
            }
            // The butcher's two sides must be exactly -1 and 1.
            Assert.Equal(new[] { -1f, 1f }, new SortedSet<float>(sides));
            AssertNoExceptions();
        }

        [Fact]
        public void Bat_attacks_and_on_a_day_without_a_mini_game_its_hit_only_hurts()
        {
            CGameController game = BossTestsKit.Fight(29, BuildEnemyPrefab(EEnemyType.BossBat, typeof(CEnemyBossBat), 1));
            game.playerController.transform.position = new Vector3(10f, 0f, 27f);
            CEnemyBase bat = BossTestsKit.Spawn(game, EEnemyType.BossBat);
            // Waits up to 100 steps for attack type 1.
            for (int i = 0; i < 100 && bat._animator.GetFloat("Attack_type") < 1f; i++) Step(1);
            Assert.Equal(1f, bat._animator.GetFloat("Attack_type")); // its swoop
            int health = game.playerController.health;
            Call(bat, "HitPlayer"); // no mini-game instantiated for the day: an error logged, the fight goes on
            // With no mini-game on its canvas, the hit only hurts: time runs at scale 1 and the
            // touch controls stay on.
            Assert.Equal(health - 25, (int)game.playerController.health);
            Assert.Equal(0, game.miniGamesManager.miniGamesCanvasHolder.childCount);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            AssertNoExceptions();
        }

        private static GameObject BossPrefab(EEnemyType type, System.Type cls)
        {
            GameObject prefab = BuildEnemyPrefab(type, cls, 1);
            prefab.GetComponent<CEnemyBase>().isBoss = true;
            // Mutant and BigFoot also get throwBone pointed at the prefab's own root transform.
            if (cls == typeof(CEnemyBossMutant) || cls == typeof(CEnemyBossBigFoot)) Set(prefab.GetComponent(cls), "throwBone", prefab.transform);
            return prefab;
        }

        // Was the death clip started on the sound manager (2D) or on the boss's own sources (3D)?
        private static bool DeathSound(CEnemyBase boss, string clip)
        {
            if (boss.isEnemySound2D) return BossTestsKit.Playing2D().Contains(clip);
            foreach (AudioSource s in boss.GetComponents<AudioSource>())
                if (s.isPlaying && s.clip.name.EndsWith(clip) && s.spatialBlend == 1f) return true;
            return false;
        }

        [Fact]
        public void Bosses_without_an_own_death_cry_bleed_a_boss_patch_and_fade_back_into_the_pool()
        {
            var bosses = new (EEnemyType type, System.Type cls, EGameEnemyDeathSounds cry)[] {
                (EEnemyType.BossMutant, typeof(CEnemyBossMutant), EGameEnemyDeathSounds.DeathBossMutant),
                (EEnemyType.BossDoubleDoctor, typeof(CEnemyBossDoubleDoctor), EGameEnemyDeathSounds.DeathDoubleDoctorBoss),
                (EEnemyType.BossBigFoot, typeof(CEnemyBossBigFoot), EGameEnemyDeathSounds.DeathBossBigFoot),
                (EEnemyType.BossBigRat, typeof(CEnemyBossBigRat), EGameEnemyDeathSounds.DeathZombieRatBoss),
                (EEnemyType.BossBat, typeof(CEnemyBossBat), EGameEnemyDeathSounds.DeathZombieBatBoss),
                (EEnemyType.BossButcher, typeof(CEnemyBossButcher), EGameEnemyDeathSounds.DeathBossButcher) };
            // One death clip per boss, each keyed by its cry, so every boss in the loop has its
            // sound installed.
            BossTestsKit.Sounds(System.Array.ConvertAll(bosses, b => (typeof(CGameEnemyDeathClip), "deathEnemySoundType", (object)b.cry)));
            CPoolController blood = BossTestsKit.BloodPools();
            CGameController game = BossTestsKit.Fight(99, System.Array.ConvertAll(bosses, b => BossPrefab(b.type, b.cls)));
            foreach (var b in bosses)
            {
                CEnemyBase boss = BossTestsKit.Spawn(game, b.type);
                Step(1);
                Kill(boss);
                Assert.True(DeathSound(boss, b.cry.ToString()), b.type + " cries");
                // Exactly one patch is expected each round. The previous round's last check proves
                // the pool was back at zero before this kill.
                Assert.Equal(1, BossTestsKit.Taken(blood, (int)EBlood.DeathBoss));
                Assert.True(boss._animator.GetBool("Dead") && boss.damageHandler.rigidBody.isKinematic);
                // The dead boss leaves the enemy list at once, before any sinking.
                Assert.DoesNotContain(boss, game.enemyManager.enemies);
                Step(15); // still for 1 s, then it sinks 2 m over 2 s
                Assert.True(boss.transform.position.y < -0.5f, b.type + " sinks");
                Step(20);
                Assert.False(boss.gameObject.activeSelf, b.type + " back in the pool");
                Step(20);
                Assert.Equal(0, BossTestsKit.Taken(blood, (int)EBlood.DeathBoss));
            }
            AssertNoExceptions();
        }

        [Fact]
        public void Boss4Hands_dies_kinematic_sinks_5_m_after_its_death_clip_and_its_death_ends_the_last_level()
        {
            BossTestsKit.Sounds((typeof(CGameEnemyDeathClip), "deathEnemySoundType", EGameEnemyDeathSounds.DeathBoss4Hand));
            CPoolController blood = BossTestsKit.BloodPools();
            CGameController game = BossTestsKit.Fight(174, BossPrefab(EEnemyType.Boss4Hands, typeof(CEnemyBoss4Hands)));
            var wave = new CWaveData(0f, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Boss4Hands, 0f, 1));
            game.enemyWaveController.waves.Add(wave);
            // The wave holds this one boss, so its death is the level's last kill.
            game.enemyManager.StartGeneratingEnemies(game.enemyWaveController.waves); // the level's one boss
            Step(2);
            CEnemyBase boss = game.enemyManager.enemies[0];
            Kill(boss);
            // The clip plays on the 2D holder, not on the boss.
            Assert.Equal("DeathBoss4Hand", BossTestsKit.Playing2D());
            Assert.Equal(1, BossTestsKit.Taken(blood, (int)EBlood.DeathBoss));
            Assert.True(boss._animator.GetBool("Dead") && boss.damageHandler.rigidBody.isKinematic);
            // The level-completed group shows right at the kill, well before the game ends.
            Assert.True(Get<GameObject>(game.hud.levelCompleted, "levelCompletedGroup").activeSelf);
            Step(50);
            Assert.True(game.GameEnded); // the win, 2 + 2 s after the last kill
            // Without the death-clip end event the boss stays at height 0, even 5 s after dying.
            Assert.Equal(0f, boss.transform.position.y); // no fade until its death clip ends
            Call(boss, "animation_OnAnimDeathEnd");
            Step(30); // still for 1 s, then 5 m down over 4 s
            // At 0.1 s a step, 30 steps are 3 s: 1 s still, then 2 s of a 5 m drop over 4 s. That
            // is about -2.5 m, inside the asserted range.
            Assert.True(boss.transform.position.y < -2f && boss.transform.position.y > -5f);
            Step(25);
            // Twenty-five more steps carry it past the full 5 s fall, and it is inactive, back in
            // the pool.
            Assert.False(boss.gameObject.activeSelf);
            AssertNoExceptions();
        }
    }
}
