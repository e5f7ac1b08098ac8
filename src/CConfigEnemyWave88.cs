/*
 * Fills one wave, with first argument 0, with 24 PrisonerPro units all on third argument 0, then
 * calls CalculateRewardsPerZombie.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave88 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;




            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            for (int i = 0; i < 24; i++)
            {
                // The second argument grows by 1.1 per unit: 0, 1.1, 2.2 … up to 23 × 1.1 = 25.3
                // for the last of the 24.
                l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, i * 1.1f, 0, 1));
            }

            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
