/*
 * Builds one wave of 25 spiders with random integer values and adds it to waves before rewards are
 * computed.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave120 : CConfigEnemyWave
    {
        public CConfigEnemyWave120()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData lWaveData = new CWaveData(0, EWaveType.None);
            for (float i = 0; i < 25; i++)
            {
                // Offsets run 0, 2, ..., 48; the int overload of Random.Range excludes its maximum
                // of 5, so each value is drawn from 1 to 4 every time this method runs.
                lWaveData.AddUnit(new CUnitData(EEnemyType.Spider, i * 2.0f, UnityEngine.Random.Range(1, 5)));
            }
            waves.Add(lWaveData);

            CalculateRewardsPerZombie();
        }
    }
}
