/*
 * Builds four waves at first arguments 0, 5, 10 and 15. PrisonerPro waves alternate with Spider
 * waves. The first and third waves carry identical PrisonerPro layouts. Each wave lists its units
 * with rising second arguments, from 0 up to at most 5. CalculateRewardsPerZombie is called only
 * after the fourth wave is appended.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave98 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;




            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            // Third arguments run 3, 2, 2, 1 against second arguments 0, 0, 2, 3. Two units share
            // third argument 2 and are separated by second argument.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 3, 1, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 5, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 2, 2, 1));
            this.waves.Add(l_WaveData);


            // Same four PrisonerPro entries as the first wave, now at first argument 0 + 10 = 10.
            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 10, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 2, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 3, 1, 1));
            this.waves.Add(l_WaveData);

            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + 15, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 0, 2, 1));
            // Three spiders on third argument 0 at second arguments 1, 3 and 5, after two on 1 and
            // 2 at second argument 0.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 1, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 5, 0, 1));
            this.waves.Add(l_WaveData);




            this.CalculateRewardsPerZombie();
        }
    }
}
