/*
 * Adds three waves at 0, 14 and 22 and then calls CalculateRewardsPerZombie. The first two are
 * three-Sheriff waves, and the third mixes Dogs and MoleRats.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave141 : CConfigEnemyWave {
		public CConfigEnemyWave141() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 1));
			// Sheriffs sit at floats 0, 2 and 8 on ints 1, 2 and 1. The next wave instead uses
			// floats 0, 4 and 8 on ints 1, 2 and 2.
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 2f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 8f, 1));
			waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (14f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 4f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 8f, 2));
			waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (22f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			// MoleRats on ints 5 and 6 come at float 8, after the Dogs at float 0.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 6));
			 waves.Add(waveData);
			

			CalculateRewardsPerZombie ();
			
		}
	}
}
