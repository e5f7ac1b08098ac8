/*
 * Builds three waves with first arguments 0, 18 and 39. The first holds three FootballPlayer units
 * with second arguments 0, 2 and 8 and third arguments 1, 2 and 4. Each later wave holds seven
 * spiders, all with third argument 0, added in pairs that share a second argument.
 * CalculateRewardsPerZombie is called after all waves are appended.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave87 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 4, 1));
            this.waves.Add(l_WaveData);


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 18, EWaveType.None);
            // Spiders are added in pairs with the same second argument: 0, 10 and 17, then a
            // single one at 21. The third wave below uses 0, 10 and 15, then a single one at 22.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 10, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 10, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 17, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 17, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 21, 0, 1));
            this.waves.Add(l_WaveData);


            // First argument 0 + 39 = 39.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 39, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 10, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 10, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 15, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 15, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 22, 0, 1));
            this.waves.Add(l_WaveData);


            this.CalculateRewardsPerZombie();
        }
    }
}
