/*
 * Builds three waves whose first arguments are 0, 10 and 22. The first wave holds three
 * FootballPlayer units; the other two hold spiders. Inside each wave the units differ by their
 * second and third arguments, for example 0 and 8, or lanes 0, 1 and 2. CalculateRewardsPerZombie
 * runs after the last append.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave86 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0, 2, 1));
            // Second argument 8 with third argument 1, so this unit differs from the first one
            // only in the second argument.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 1, 1));
            this.waves.Add(l_WaveData);


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 10, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1));

            this.waves.Add(l_WaveData);


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 22, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 2, 1));
            // The last two spiders keep third argument 0 and differ only by second argument 2 and
            // 6.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 6, 0, 1));

            this.waves.Add(l_WaveData);



            this.CalculateRewardsPerZombie();
        }
    }
}
