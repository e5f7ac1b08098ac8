/*
 * Builds five waves. Every one gets first argument 0: the first through a literal, the rest
 * through l_WaveDistanceFromPrevWave, which is never changed from 0. The first wave holds a single
 * BossBigFoot on third argument 7. The other four mix Spider, PrisonerPro and FootballPlayer
 * units. Their second arguments keep rising across waves, from 8 up to 95, so they spread the
 * units where the wave arguments do not. CalculateRewardsPerZombie is called after all five waves
 * are appended.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyWave99 : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
            CWaveData l_WaveData;

            float l_WaveDistanceFromPrevWave = 0;


           
            

            l_WaveData = new CWaveData(0, EWaveType.None);
            // Third argument 7 is the highest used in this method. The other units use 1 to 5.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.BossBigFoot, 0, 7, 1));
			this.waves.Add(l_WaveData);


			// First argument 0 as well, since the base variable was never raised. Second arguments
			// 8, 13 and 15 continue past the boss entry.
			l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 8, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 13, 3, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 15, 3, 1));
            
            this.waves.Add(l_WaveData);



			l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
			// Second arguments pick up at 22 and end at 34, still increasing from the previous
			// wave's 15.
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 22, 1, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 24, 2, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 28, 2, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 34, 1, 1));

			this.waves.Add(l_WaveData);


			

			l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
            // Six units from 40 to 65, mostly in steps of five, over third arguments 1 to 5.
            l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 40, 1, 1));
            l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 45, 2, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 50, 4, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 53, 3, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 60, 5, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 65, 1, 1));

			this.waves.Add(l_WaveData);


			l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
			// Last wave, 70 to 95 in steps of five. Three of its six units are FootballPlayer.
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 70, 1, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 75, 2, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 80, 4, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 85, 3, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 90, 5, 1));
			l_WaveData.AddUnit(new CUnitData(EEnemyType.Spider, 95, 1, 1));

			this.waves.Add(l_WaveData);

			this.CalculateRewardsPerZombie();
        }
	}
}
