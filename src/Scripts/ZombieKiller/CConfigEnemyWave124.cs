/*
 * Builds two waves on a base offset of 4 and then calls CalculateRewardsPerZombie. The first is a
 * single BossWorm wave at 4 + 0 = 4, and the second holds eleven MoleRats at 4 + 15 = 19.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave124 : CConfigEnemyWave {
		public CConfigEnemyWave124() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 4f;
			
			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// This is the wave's only unit, with int value 10, outside the 5 to 8 range the
			// MoleRat units use.
			waveData.AddUnit(new CUnitData(EEnemyType.BossWorm, 0f, 10));
			waves.Add(waveData);
			
			waveData = new CWaveData(offsetWave + (15f), EWaveType.None);
			// Floats rise from 0 to 70 with no repeats. Ints cycle 5, 6, 7, 8, except the last two
			// units, which both use 6.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 12f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 16f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 40f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 44f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 52f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 60f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 65f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 70f, 6));
			waves.Add(waveData);
			
			CalculateRewardsPerZombie ();
		}
	}
}
