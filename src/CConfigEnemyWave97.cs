/*
 * Builds three waves at first arguments 0, 10 and 15. The first holds three FootballPlayer units
 * with second arguments 0, 2 and 6. The others hold three and five spiders on third arguments 1,
 * 2, 5 and 6. Second arguments inside each wave rise in steps of two, and the last two spiders
 * share 6. CalculateRewardsPerZombie follows the final append.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave97 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;



            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 2, 2, 1));
            // Third argument 5 here, while the earlier two use 1 and 2.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 6, 5, 1));
            this.waves.Add(l_WaveData);


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 10, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 4, 1, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 15, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 4, 2, 1));
            // The last two spiders share second argument 6 and split across third arguments 5 and
            // 6.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 6, 5, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 6, 6, 1));
            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
