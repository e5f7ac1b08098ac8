/*
 * Adds two waves and then calls CalculateRewardsPerZombie. The first holds two Dogs at 0 and the
 * second holds six MoleRats at 10.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave129 : CConfigEnemyWave {
		public CConfigEnemyWave129() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (10f), EWaveType.None);
			// Places three MoleRat pairs on ints 5 and 6, at floats 0, 6 and 12.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 12f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 12f, 6));

			 waves.Add(waveData);

			CalculateRewardsPerZombie ();
			
		}
	}
}
