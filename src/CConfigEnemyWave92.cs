/*
 * Builds three waves with first arguments 0, 12 and 24, mixing PrisonerPro with Bellhop in the
 * first and with Spider in the second. The third holds only two PrisonerPro units. Inside each
 * wave, units sharing a second argument are placed on different third arguments, for example 1 and
 * 2, or 3 and 4. CalculateRewardsPerZombie runs after all three appends.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave92 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 2, 1));
            // The two Bellhops share second argument 5 and take third arguments 3 and 4, apart
            // from the prisoners on 1 and 2.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 5, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 5, 4, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 12, EWaveType.None);
            // PrisonerPro units here start at second argument 2 rather than 0, and the spiders at
            // 8.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 4, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 24, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 2, 1));
            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
