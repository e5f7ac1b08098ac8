using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class WaveTests : WorldTest
    {
        [Fact]
        public void EveryUnitOfEveryWaveSpawnsAtItsTimeAndSpawnPoint()
        {
            // level 12: two waves (at 0 s and 18 s) of four Surgery each, 4 s apart, at spawn points 2, 3, 2, 3
            CGameController game = StartLevel(12, 3, BuildEnemyPrefab(EEnemyType.Surgery, typeof(CEnemySurgery)));
            float start = Time.time;
            var seen = new List<CEnemyBase>();
            var times = new List<float>();
            var xs = new List<float>();
            for (int i = 0; i < 350; i++)
            {
                foreach (CEnemyBase e in game.enemyManager.enemies)
                    if (!seen.Contains(e)) { seen.Add(e); times.Add(Time.time - start); xs.Add(e.transform.position.x); }
                Step(1);
            }
            Assert.Equal(8, game.enemyManager.totalEnemyCount);
            Assert.Equal(8, seen.Count);
            float[] expected = { 0, 4, 8, 12, 18, 22, 26, 30 };
            for (int i = 0; i < 8; i++)
            {
                Assert.InRange(times[i], expected[i] - 0.01f, expected[i] + 0.15f);
                Assert.InRange(xs[i], (i % 2 == 0 ? 20 : 30) - 1.5f, (i % 2 == 0 ? 20 : 30) + 1.5f);
                Assert.Equal(i < 4 ? 0 : 1, seen[i].waveIndex);
                Assert.Equal(EEnemyType.Surgery, seen[i].enemyType);
            }
            Assert.Equal("2/2", game.enemyWaveController.currentWaveIndex + 1 + "/" + game.enemyWaveController.waveCount);
            AssertNoExceptions();
        }

        [Fact]
        public void RandomPointsAndSleeperWavesHeldUntilTheTriggerWaveIsCleared()
        {
            CScriptableSingleton<CConfigDebug>.Instance.dontGenerateEnemies = true;
            CGameController game;
            try { game = StartLevel(12, 3, BuildEnemyPrefab(EEnemyType.Surgery, typeof(CEnemySurgery))); }
            finally { CScriptableSingleton<CConfigDebug>.Instance.dontGenerateEnemies = false; }
            // the map's third point is left out of random choice; unit points 0 and 9 (beyond the map) pick a random one
            var waves = new List<CWaveData> { new CWaveData(0, EWaveType.Trigger), new CWaveData(0, EWaveType.Sleeper) };
            waves[0].AddUnit(new CUnitData(EEnemyType.Surgery, 0, 0));
            waves[0].AddUnit(new CUnitData(EEnemyType.Surgery, 0, 9));
            waves[1].AddUnit(new CUnitData(EEnemyType.Surgery, 1, 1, 2));
            waves.Add(new CWaveData(100)); // a later wave, not due in this test
            waves[2].AddUnit(new CUnitData(EEnemyType.Surgery, 0, 1));
            Set(game.mapController.GetAllSpawnPoints()[2], "removeFromRandomSelection", true);
            game.enemyWaveController.waves = waves;
            game.enemyManager.StartGeneratingEnemies(waves);
            Step(1);
            Assert.Equal(2, game.enemyManager.enemies.Count);
            foreach (CEnemyBase e in game.enemyManager.enemies) Assert.True(e.transform.position.x > 8.5f && e.transform.position.x < 21.5f, e.transform.position + " " + Time.time + " " + e.activityStart + " sps " + game.mapController.GetAllSpawnPoints().Count + " maps " + GameObject.FindGameObjectsWithTag("Map").Length);
            Step(29);
            Assert.Equal(2, game.enemyManager.enemies.Count);
            foreach (CEnemyBase e in game.enemyManager.enemies.ToArray()) e.damageHandler.RecieveDamage(EBodyPart.Body, 10000);
            Step(15);
            Assert.Empty(game.enemyManager.enemies);
            Step(15); // 2 s after the trigger wave is cleared the sleepers come, 1 s later both at point 1
            Assert.Equal(2, game.enemyManager.enemies.Count);
            foreach (CEnemyBase e in game.enemyManager.enemies) Assert.InRange(e.transform.position.x, 8.5f, 11.5f);
            Assert.Equal(5, game.enemyManager.totalEnemyCount); // the trigger starts only the sleepers, the later wave is not counted twice
            AssertNoExceptions();
        }
    
        [Fact]
        public void PerZombieRewardAndPoolPreloadComeFromTheLevel()
        {
            SetLevel(12); // day reward 200: half of it over 8 zombies, a sixth of it a zombie in a bonus round
            var config = new CConfigEnemyWave12();
            Assert.Equal(new List<int> { (int)EEnemyType.Surgery }, config.GetEnemyWaveTypes());
            foreach (CWaveData w in config.GetEnemyWaves()) Assert.Equal(12, w.rewardOneZombie);
            Assert.Equal(33, config.GetRewardOneZombieInBonus());
            Assert.Equal(11, new CConfigEnemyWave10().GetEnemyWaves().Count);
        }
    }
}
