/*
 * Builds two Bellhop-only waves at first arguments 0 and 15, with five and four units. All units
 * use third argument 1 or 2, and the second argument spreads them out inside each wave.
 * CalculateRewardsPerZombie runs after both waves are appended.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave96 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 2, 1));
            // A second pair repeats third arguments 1 and 2 at second argument 8. A fifth unit
            // follows alone at 12.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 8, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 8, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 12, 1, 1));
            this.waves.Add(l_WaveData);


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 15, EWaveType.None);
            // In this wave every unit has its own second argument (0, 4, 8, 10), alternating third
            // arguments 1, 2, 2, 1.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 4, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 8, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Bellhop, 10, 1, 1));
            this.waves.Add(l_WaveData);



            this.CalculateRewardsPerZombie();
        }
    }
}
