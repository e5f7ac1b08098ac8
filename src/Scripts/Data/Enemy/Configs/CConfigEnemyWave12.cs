/*
 * Adds two EWaveType.None waves built with 0 and 18. Both hold the same four Surgery entries at 0,
 * 4, 8 and 12, with second arguments alternating 2 and 3.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave12 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 4, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 12, 3, 1));

			waves.Add(waveRandom);

			// Reassigning the variable to a fresh CWaveData leaves the first wave object already
			// in waves unchanged.
			waveRandom = new CWaveData(18, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 4, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 12, 3, 1));
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
