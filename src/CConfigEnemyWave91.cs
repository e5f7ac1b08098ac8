/*
 * Builds two waves. The first, at first argument 0, holds two Bellhop units on third arguments 1
 * and 2. The second, at 0 + 4 = 4, holds four PrisonerPro units on third arguments 3 and 5, each
 * pair split by second arguments 0 and 1. CalculateRewardsPerZombie follows the final append.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave91 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 2, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 4, EWaveType.None);
            // Two units per third argument (3 and 5), separated only by second argument 0 and 1.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 5, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 5, 1));
            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
