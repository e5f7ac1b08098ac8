/*
 * Adds four waves at 0, 12, 30 and 35 and then calls CalculateRewardsPerZombie. Dogs always use
 * ints 1 and 2, and MoleRats always use ints 5 and 6. The second wave mixes both types, while the
 * other three hold one type each.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave132 : CConfigEnemyWave {
		public CConfigEnemyWave132() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// Places two Dog pairs, at floats 0 and 4.
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 4f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 4f, 2));



			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (12f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));
			// MoleRats follow the Dog pair at float 5.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 5f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 5f, 6));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (30f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 6f, 6));


			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (35f), EWaveType.None);
			// This closing wave comes only 5 after the wave at 30 and holds a single Dog pair.
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Dog, 0f, 2));

			 waves.Add(waveData);

			CalculateRewardsPerZombie ();
			
		}
	}
}
