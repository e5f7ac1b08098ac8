/*
 * Adds four waves at 0, 10, 28 and 32 and then calls CalculateRewardsPerZombie. The waves hold
 * FootballPlayers, MoleRats, Scorpions and MoleRats again. The two MoleRat waves, at 10 and 32,
 * are identical.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave121 : CConfigEnemyWave {
		public CConfigEnemyWave121() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;


			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// The floats go 0, 3, 9, 12, 15 and 21 on ints 1, 2, 4, 1, 2 and 4. The second half
			// repeats the first with every float shifted by 12.
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 3f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 9f, 4));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 12f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 15f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 21f, 4));
			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (10f), EWaveType.None);
			// Ints are added from high to low: 8 and 7 at float 0, then 6 and 5 at float 4.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 5));
			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (28f), EWaveType.None);
			// Scorpions sit on ints 2 and 3, both at float 0.
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 3));
			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (32f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 8));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 7));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 5));
			 waves.Add(waveData);

			CalculateRewardsPerZombie ();
		}
	}
}
