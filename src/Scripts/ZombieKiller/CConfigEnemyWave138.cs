/*
 * Adds two identical six-Dog waves, at 0 and 20, through loops, and then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave138 : CConfigEnemyWave {
		public CConfigEnemyWave138() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// i runs from 0 to 5, giving floats i * 2.3 of about 0, 2.3, 4.6, 6.9, 9.2 and 11.5,
			// all with int 0.
			for (float i = 0; i < 6; ++i) {
				waveData.AddUnit(new CUnitData(EEnemyType.Dog, i * 2.3f, 0));
			}

			waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (20f), EWaveType.None);
			for (float i = 0; i < 6; ++i) {
				waveData.AddUnit(new CUnitData(EEnemyType.Dog, i * 2.3f, 0));
			}

			 waves.Add(waveData);
			

			CalculateRewardsPerZombie ();
			
		}
	}
}
