/*
 * Follows one Burned from spawn through waiting, chasing, attacking, taking a hit and dying, back
 * to its pool. The attack clip's event is fired by hand through Call.
 */
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class EnemyTests : WorldTest
    {
        [Fact]
        public void EnemyWaitsChasesAttacksTheRangeAndDiesBackIntoItsPool()
        {
            // level 0: the first Burned comes at spawn point 1 (30 m from the player), walks 1.5 m/s, hits for 10
            GameObject prefab = BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy));
            prefab.GetComponent<CEnemyBase>().pelvis = null; // no ragdoll, so no pelvis
            CGameController game = StartLevel(0, 2, prefab);
            CEnemyBase enemy = game.enemyManager.enemies[0];
            Vector3 spawned = enemy.transform.position;
            // Activity must start within the next 2 s, and the loop below checks that the enemy
            // does not move before then.
            Assert.True(enemy.activityStart > Time.time - 0.05f && enemy.activityStart <= Time.time + 2f);
            while (Time.time < enemy.activityStart - 0.1f) { Step(1); Assert.Equal(spawned, enemy.transform.position); }
            Animator animator = enemy.GetComponent<Animator>();
            // The 400-step bound makes an enemy that never reaches the player fail instead of
            // looping forever.
            for (int i = 0; i < 400 && !animator.GetBool("Attack"); i++) Step(1);
            Assert.True(animator.GetBool("Attack"));
            Assert.True(Vector3.Distance(enemy.transform.position, game.playerController.transform.position) <= 1.6f);
            Call(enemy, "HitPlayer"); // the attack clip's event
            Assert.Equal(90, (int)game.playerController.health);

            // A left-arm hit sets the Hit flag, and Hit_x must settle at -1 within three steps.
            enemy.damageHandler.RecieveDamage(EBodyPart.L_Arm, 10);
            Assert.True(animator.GetBool("Hit"));
            Step(3);
            Assert.Equal(-1f, animator.GetFloat("Hit_x"), 1);
            // 10 + 90 = 100 damage kills it, and it leaves the enemy list at once.
            enemy.damageHandler.RecieveDamage(EBodyPart.Body, 90);
            Assert.False(enemy.isAlive);
            Assert.True(animator.GetBool("Dead"));
            Assert.DoesNotContain(enemy, game.enemyManager.enemies);
            Assert.Equal(1, game.enemyWaveController.enemyKilled);
            Step(100); // still for 1 s, then it sinks for 2 s and goes back to its pool
            Assert.False(enemy.gameObject.activeSelf);
            // The pool holds it under a parent named after the enum's integer value.
            Assert.Equal(((int)EEnemyType.Burned).ToString(), enemy.transform.parent.name);
            AssertNoExceptions();
        }
    }
}
