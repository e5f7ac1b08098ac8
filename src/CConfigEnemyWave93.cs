/*
 * Builds four waves at first arguments 0, 12, 18 and 35, alternating Bellhop waves with Spider
 * waves. The second and fourth waves use identical spider layouts: third arguments 5 and 3 at
 * second argument 0, then 1 and 2 at second argument 2. CalculateRewardsPerZombie is called after
 * the fourth append.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave93 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 3, 1));
            this.waves.Add(l_WaveData);

            // First argument 0 + 12 = 12. The spiders are listed with third argument 5 before 3,
            // and the order in which AddUnit is called sets their order inside the wave.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 12, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 5, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 2, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 18, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 2, 1));
            this.waves.Add(l_WaveData);

            // Same four spider entries as the wave at 12, now at first argument 35.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 35, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 5, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 2, 1));
            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
