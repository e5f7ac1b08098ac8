/*
 * Adds a ten-FootballPlayer wave at 0 and a four-MoleRat wave at 20, and then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave131 : CConfigEnemyWave {
		public CConfigEnemyWave131() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// Every unit here uses int 0. The floats go 0, 2 and 4, skip 6, and then continue from
			// 8 through 20 in steps of 2, giving ten units. The last float, 20, equals the second
			// wave's first argument.
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 2f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 12f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 16f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 18f, 0));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 20f, 0));

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (20f), EWaveType.None);
			// Places MoleRat pairs on ints 5 and 6 at floats 0 and 8.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 8f, 6));

			 waves.Add(waveData);


			CalculateRewardsPerZombie ();
			
		}
	}
}
