/*
 * Builds a single wave of fourteen Spider units with first argument 0, then calls
 * CalculateRewardsPerZombie. The units use third arguments 1 to 4. Their second arguments rise in
 * steps of 0, 4, 8, 12, 14, 16 and 18, so pairs or groups of spiders share a second argument. The
 * blank lines in the method separate these groups.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave89 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 4, 1));

            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 4, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 4, 2, 1));
            // From here the second argument splits by third argument: units 1 and 2 use 4, while
            // units 3 and 4 use 8.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 4, 1));

            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 12, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 12, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 14, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 14, 4, 1));

            // The last two spiders use only third arguments 3 and 4, with second arguments 16 and
            // 18.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 16, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 18, 4, 1));
            this.waves.Add(l_WaveData);




            this.CalculateRewardsPerZombie();
        }
    }
}
