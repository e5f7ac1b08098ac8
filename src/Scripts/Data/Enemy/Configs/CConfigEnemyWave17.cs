/*
 * Adds four EWaveType.None waves built with 0, 12, 20 and 33. They are a two-entry Surgery group,
 * two three-entry Surgery groups with identical entries, and a final Doctor group. Per-zombie
 * rewards are computed at the end.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave17 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 3, 1, 1));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(12, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 3, 1, 1));
			waves.Add(waveRandom);

			waveRandom = new CWaveData(20, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 3, 1, 1));
			waves.Add(waveRandom);

			// The Doctor entries step by 3 in their first argument (0, 3, 6), while their second
			// argument rises 1, 2, 3.
			waveRandom = new CWaveData(33, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 0, 1, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 3, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 6, 3, 1));
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
