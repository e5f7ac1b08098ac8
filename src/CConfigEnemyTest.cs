/*
 * Defines five test and tutorial wave setups, each a subclass of CConfigEnemyWave. Each one
 * overrides InitMapEnemyWaves to build CWaveData objects, fill them with CUnitData entries through
 * AddUnit, and append them to the inherited waves list. Each then calls CalculateRewardsPerZombie
 * as its last step. Four of the classes build a single wave. CConfigEnemyTestAles builds fifty
 * waves in a loop.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigEnemyTest : CConfigEnemyWave
    {
        protected override void InitMapEnemyWaves()
        {
	        // One wave with first argument 0 holding a single Soldier. The unit gets second
	        // argument 0, third argument nLane (5) and fourth argument nThCell (1).
	        CWaveData l_WaveData = new CWaveData(0, EWaveType.None);
	        int nThCell = 1;
	        int nLane = 5;
	        l_WaveData.AddUnit(new CUnitData(EEnemyType.Soldier, 0, nLane, nThCell));
	        waves.Add(l_WaveData);



	        // This call comes after the last waves.Add, so every wave built above is already in
	        // the list when it runs.
	        this.CalculateRewardsPerZombie();
        }
    }
	
	 
	 public class CConfigEnemyTestAdam : CConfigEnemyWave
	 {
		 protected override void InitMapEnemyWaves()
		 {
			 CWaveData l_WaveData = new CWaveData(0, EWaveType.None);
			 int nThCell = 1;
			 int nLane = 5;

			 // Here the third argument is the literal 9, while the fourth still comes from nThCell
			 // (1).
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Trenchcoat, 0, 9,  nThCell));
			 waves.Add(l_WaveData);



			 this.CalculateRewardsPerZombie();
		 }
	 }
	 
	 
	 
	 
	 
	 public class CConfigEnemyTestAles : CConfigEnemyWave
	 {
		 protected override void InitMapEnemyWaves()
		 {
			 CWaveData l_WaveData;

			 float l_WaveDistanceFromPrevWave = 3;
			 
			 
			 int numberOefZombies = 50;
			 // Each pass builds a new wave holding one Burned unit, so fifty waves are added. For
			 // i = 0 the wave gets 3 and the unit 0. For i = 49 the wave gets 3 + 49 = 52 and the
			 // unit 4.6 × 49 = 225.4.
			 for (int i = 0; i < numberOefZombies; i++)
			 {
				 l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave + i, EWaveType.None);

				 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned,  4.6f * i, 0, 1));

				 waves.Add(l_WaveData);
			 }

			 this.CalculateRewardsPerZombie();
		 }
	 }
	 
	 
	 
	 
	 
	 public class CConfigEnemyTestJan : CConfigEnemyWave
	 {
		 protected override void InitMapEnemyWaves()
		 {
			 CWaveData l_WaveData = new CWaveData(0, EWaveType.None);
			 int speed = 2;
			 int nLane = 5;
			 // The fourth argument is filled from a variable named speed (2), in the position the
			 // other classes fill with 1 or nThCell.
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.BossBigRat, 0, nLane, speed));
			 waves.Add(l_WaveData);



			 this.CalculateRewardsPerZombie();
		 }
	 }

	 
	 
	 
	 
	 
	 
	 public class CConfigEnemyWaveTutorial : CConfigEnemyWave
	 {
		 protected override void InitMapEnemyWaves()
		 {
			 

			 CWaveData l_WaveData;
			 float l_WaveDistanceFromPrevWave = 0;

			 // All nine Burned units share one wave. The second argument steps through 0, 8 and
			 // 16, and each step repeats the third argument 1, 2 and 3.
			 l_WaveData = new CWaveData(l_WaveDistanceFromPrevWave, EWaveType.None);
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 0, 1, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 0, 2, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 0, 3, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 8, 1, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 8, 2, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 8, 3, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 16, 1, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 16, 2, 1));
			 l_WaveData.AddUnit(new CUnitData(EEnemyType.Burned, 16, 3, 1));

			 this.waves.Add(l_WaveData);

			 this.CalculateRewardsPerZombie();
		 }
	 }

}
