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
            // Burned: 100 lives, head and body parts 100 each, hit force resistance 1
            CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
            CEnemyBase enemy = game.enemyManager.enemies[0];
            CPartialDamageHandler body = enemy.damageHandler.pdh_Body;
            GameObject bloodyA = Get<GameObject>(body, "bloodyPart_A"), bloodyB = Get<GameObject>(body, "bloodyPart_B");
            Vector3 before = enemy.transform.position;

            body.RecievePartialDamage(20, Vector3.back, 101f, true);
            body.HitPosition(body.transform.position);
            Assert.Equal(80, enemy.damageHandler.CurrentHealth());
            Assert.False(bloodyA.activeSelf);
            Assert.False(enemy.damageHandler.rigidBody.isKinematic); // pushed away from the shot
            body.RecievePartialDamage(20, Vector3.back, 0f, true);
            Assert.True(bloodyA.activeSelf && bloodyB.activeSelf); // below two thirds
            Assert.False(body.GetComponent<MeshRenderer>().enabled);
            body.RecievePartialDamage(30, Vector3.back, 0f, true);
            Assert.True(bloodyA.activeSelf);
            Assert.False(bloodyB.activeSelf); // below one third
            enemy.damageHandler.pdh_Head.RecievePartialDamage(15, Vector3.back, 0f, true); // headshot: 30
            Assert.Equal(0, enemy.damageHandler.CurrentHealth());
            Assert.False(enemy.isAlive);
            Assert.Equal(1, game.enemyWaveController.enemyKilled);

            CEvaluationController eval = game.hud.evaluationController;
            Assert.Equal(4, Get<int>(eval, "numberOfHits"));
            Assert.Equal(1, Get<int>(eval, "numberOfHeadshots"));
            Assert.Equal(1, game.playerController.gameplayAnalyzer.EnemiesKilled);
            AssertNoExceptions();
        }
    }
}
