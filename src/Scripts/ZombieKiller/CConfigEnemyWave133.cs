/*
 * Adds two identical five-Dog waves, at 0 and 20, each built by a loop, and then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave133 : CConfigEnemyWave {
		public CConfigEnemyWave133() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);

			// i takes the values 0 to 4, so the floats are i * 2.6 = 0, 2.6, 5.2, 7.8 and 10.4,
			// each with int 0.
			for (float i = 0; i < 5; ++i) {
				waveData.AddUnit(new CUnitData(EEnemyType.Dog, i * 2.6f, 0));
			}			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (20f), EWaveType.None);
			for (float i = 0; i < 5; ++i) {
				waveData.AddUnit(new CUnitData(EEnemyType.Dog, i * 2.6f, 0));
			}

			 waves.Add(waveData);
			

			CalculateRewardsPerZombie ();
			
		}
	}
}
