/*
 * Drives partial damage handlers directly on spawned enemies. It checks the running life total,
 * the thresholds for bloody parts and meshes, the push from hit force, headshots, broken legs and
 * the kill counters. Each hit goes through RecievePartialDamage, so the expected numbers follow by
 * plain subtraction from the enemy's lives.
 */
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class DamageTests : WorldTest
    {
        [Fact]
        public void BodyHitHeadshotBloodyPartsPushAndDeath()
        {
            // Prisoner: 380 lives, head and body parts 100 % of them, hit force resistance 1
            BossTestsKit.BloodPools();
            CGameController game = BossTestsKit.Fight(12, BuildEnemyPrefab(EEnemyType.Prisoner, typeof(CEnemyPrisoner)));
            CEnemyBase enemy = BossTestsKit.Spawn(game, EEnemyType.Prisoner);
            Step(1);
            CPartialDamageHandler body = enemy.damageHandler.pdh_Body;
            GameObject bloodyA = Get<GameObject>(body, "bloodyPart_A"), bloodyB = Get<GameObject>(body, "bloodyPart_B");

            // 380 - 76 = 304, still above two thirds (about 253), so no bloody part shows yet. A
            // force of 101 against a resistance of 1 must leave the body non-kinematic.
            body.RecievePartialDamage(76, Vector3.back, 101f, true);
            body.HitPosition(body.transform.position);
            Assert.Equal(304, enemy.damageHandler.CurrentHealth());
            Assert.False(bloodyA.activeSelf);
            Assert.False(enemy.damageHandler.rigidBody.isKinematic); // pushed away from the shot
            // 76 more leaves 228 of 380, which also hides the body mesh.
            body.RecievePartialDamage(76, Vector3.back, 0f, true);
            Assert.True(bloodyA.activeSelf && bloodyB.activeSelf); // below two thirds
            Assert.False(body.GetComponent<MeshRenderer>().enabled);
            // 114 more leaves 114 of 380, under the third at about 127.
            body.RecievePartialDamage(114, Vector3.back, 0f, true);
            Assert.True(bloodyA.activeSelf);
            Assert.False(bloodyB.activeSelf); // below one third
            enemy.damageHandler.pdh_Head.RecievePartialDamage(57, Vector3.back, 0f, true); // headshot: 114
            // The doubled 57 is exactly the 114 left, so health lands on 0 and the kill is counted
            // once.
            Assert.Equal(0, enemy.damageHandler.CurrentHealth());
            Assert.False(enemy.isAlive);
            Assert.Equal(1, game.enemyWaveController.enemyKilled);

            CEvaluationController eval = game.hud.evaluationController;
            // Four calls give four hits, and only the head call counts as a headshot.
            Assert.Equal(4, Get<int>(eval, "numberOfHits"));
            Assert.Equal(1, Get<int>(eval, "numberOfHeadshots"));
            Assert.Equal(1, game.playerController.gameplayAnalyzer.EnemiesKilled);
            AssertNoExceptions();
        }

        // An enemy prefab with a left leg, able to crawl once a leg is gone.
        private static GameObject WithLeg(EEnemyType type, System.Type cls)
        {
            // Adds a left leg part to the built prefab and allows crawling, so losing that leg
            // changes walking and standing instead of ending the enemy.
            GameObject prefab = BuildEnemyPrefab(type, cls, 1);
            CMainDamageHandler dh = prefab.GetComponent<CMainDamageHandler>();
            Set(dh, "pdh_L_Leg", Part("LeftLeg", EBodyPart.L_Leg, prefab, dh));
            prefab.GetComponent<CEnemyBase>().canCrawl = true;
            return prefab;
        }

        [Fact]
        public void Leg_and_body_parts_break_at_their_share_of_the_enemy_lives()
        {
            CGameController game = BossTestsKit.Fight(12, WithLeg(EEnemyType.Prisoner, typeof(CEnemyPrisoner)), WithLeg(EEnemyType.Industrial, typeof(CEnemyIndustrial)));
            CEnemyBase prisoner = BossTestsKit.Spawn(game, EEnemyType.Prisoner);
            CEnemyBase industrial = BossTestsKit.Spawn(game, EEnemyType.Industrial);
            Step(30);
            Assert.True(prisoner.isStanding && prisoner.canWalk);

            // Prisoner (380 lives): a leg is 50 % of them, so it comes off before the enemy dies, and the enemy crawls on
            CPartialDamageHandler leg = Get<CPartialDamageHandler>(prisoner.damageHandler, "pdh_L_Leg");
            // 190 is exactly half of 380, the leg's share, and leaves the prisoner alive at 190.
            leg.RecievePartialDamage(190, Vector3.back, 0f, true);
            Assert.True(prisoner.isAlive);
            Assert.False(leg.GetComponent<MeshRenderer>().enabled);
            Assert.False(prisoner.canWalk);
            Assert.False(prisoner.isStanding);

            // Industrial (1,100,000 lives): the body shows its bloody part past a third of its share, the leg breaks at its share
            CPartialDamageHandler body = industrial.damageHandler.pdh_Body;
            // 1,100,000 - 400,000 = 700,000, below two thirds (about 733,333).
            body.RecievePartialDamage(400000, Vector3.back, 0f, true);
            Assert.True(Get<GameObject>(body, "bloodyPart_A").activeSelf && Get<GameObject>(body, "bloodyPart_B").activeSelf);
            leg = Get<CPartialDamageHandler>(industrial.damageHandler, "pdh_L_Leg");
            // 549,999 is one short of the leg's 550,000 share, so the mesh stays. The next single
            // point crosses it, and the enemy ends at 150,000 lives.
            leg.RecievePartialDamage(549999, Vector3.back, 0f, true);
            Assert.True(leg.GetComponent<MeshRenderer>().enabled);
            leg.RecievePartialDamage(1, Vector3.back, 0f, true);
            Assert.False(leg.GetComponent<MeshRenderer>().enabled);
            Assert.True(industrial.isAlive);
            Assert.Equal(2, game.bodyparts.childCount);                           // both legs fell off
            AssertNoExceptions();
        }
    }
}
