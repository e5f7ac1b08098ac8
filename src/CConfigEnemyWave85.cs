/*
 * Builds three Spider-only waves holding four, four and five units, thirteen in total. The first
 * wave argument is the base 0 plus a fixed offset, giving 0, 16 and 28. Every spider is given the
 * unit arguments (0, 0, 1), so units inside a wave are not spread out by their second or third
 * argument. CalculateRewardsPerZombie runs once all three waves are appended.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave85 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;


            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            this.waves.Add(l_WaveData);


            // First argument 0 + 16 = 16.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 16, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            this.waves.Add(l_WaveData);


            // First argument 0 + 28 = 28. This is the only wave here with five units.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 28, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1));
            this.waves.Add(l_WaveData);



            this.CalculateRewardsPerZombie();
        }
    }
}
