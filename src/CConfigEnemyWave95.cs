/*
 * Fills one wave with 25 Runner units on third argument 0, then calls CalculateRewardsPerZombie.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave95 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;
            float l_WaveDistanceFromPrevWave = 0;




            l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            for (int i = 0; i < 25; i++)
            {
                // The loop index is the second argument, giving 0, 1, 2 … 24, so no two runners
                // share it.
                l_WaveData.AddUnit(new CUnitData(EEnemyType.Runner, i, 0, 1));
            }

            this.waves.Add(l_WaveData);

            this.CalculateRewardsPerZombie();
        }
    }
}
