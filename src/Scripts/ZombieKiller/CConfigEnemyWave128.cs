/*
 * Adds three waves at 0, 16 and 30 that grow in size: two Scorpions, then four MoleRats, then
 * eight FootballPlayers. CalculateRewardsPerZombie runs after the last waves.Add.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave128 : CConfigEnemyWave {
		public CConfigEnemyWave128() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 2));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (16f), EWaveType.None);
			// Uses ints 3 and 4 at float 0, then 5 and 6 at float 4, so no int repeats within this
			// wave.
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 0f, 4));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 5));
			waveData.AddUnit(new CUnitData(EEnemyType.MoleRat, 4f, 6));
			

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (30f), EWaveType.None);
			// Uses four float values, 0, 4, 10 and 14, each taking two units. The int pairs
			// alternate between 2 and 3 and then 1 and 4, so each int from 1 to 4 appears exactly
			// twice.
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4f, 4));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14f, 4));
			

			 waves.Add(waveData);

			CalculateRewardsPerZombie ();
			
		}
	}
}
