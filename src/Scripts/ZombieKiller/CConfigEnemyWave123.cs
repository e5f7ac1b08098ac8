/*
 * Builds two identical ten-MoleRat waves, adds them to the inherited waves list, and then calls
 * CalculateRewardsPerZombie. Because offsetWave is 4, the CWaveData first arguments come out as 4
 * + 0 = 4 and 4 + 25 = 29, not 0 and 25. Changing offsetWave moves both waves by the same amount.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave123 : CConfigEnemyWave {
		public CConfigEnemyWave123() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 4f;
			
			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// Units cycle through int values 5 to 8. Their floats step 0, 0, 0, 0, 4, 4, 8, 8, 16,
			// 16, so four units share 0 and the rest come in pairs.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 16f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 16f, 6));
			waves.Add(waveData);
				
			// Holds the same ten units as the first wave; only the first argument differs.
			waveData = new CWaveData(offsetWave + (25f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 16f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 16f, 6));
			waves.Add(waveData);

			// Called only after both waves are in the list.
			CalculateRewardsPerZombie ();
		}
	}
}
