/*
 * Adds one wave at 0 and then calls CalculateRewardsPerZombie. The wave holds two Scorpions at
 * float 0 and two MoleRats at float 6, all on int values 1 and 2.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave126 : CConfigEnemyWave {
		public CConfigEnemyWave126() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 2));

			 waves.Add(waveData);


			CalculateRewardsPerZombie ();
			
		}
	}
}
