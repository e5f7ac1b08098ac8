/*
 * Adds six waves and then calls CalculateRewardsPerZombie. The first three are the same as in
 * CConfigEnemyWave135: Sheriffs at 0, four Dogs at 8 and two Dogs at 25. A Sheriff pair at 25, a
 * four-Dog wave at 35 and a Dog pair at 50 follow.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave136 : CConfigEnemyWave {
		public CConfigEnemyWave136() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 2));


			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (8f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 8f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 8f, 4));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (25f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));

			 waves.Add(waveData);

			// This wave is built with 25, the same first argument as the Dog pair just before it.
			// Both are added as separate list entries, in this order.
			waveData = new CWaveData(offsetWave + (25f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Sheriff, 0f, 2));


			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (35f), EWaveType.None);
			// Uses the same four-Dog layout as the wave at 8: ints 1 and 2 at float 0, then 3 and
			// 4 at float 8.
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 8f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 8f, 4));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (50f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));

			 waves.Add(waveData);

			CalculateRewardsPerZombie ();
			
		}
	}
}
