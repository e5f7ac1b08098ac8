/*
 * Adds two identical EWaveType.None waves of four Surgery entries, built with 0 and 16. The
 * entries pair up at 0 and 8, with second arguments 2 and 3.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave13 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 3, 1));

			waves.Add(waveRandom);

			// A new object is needed here. Adding the same CWaveData again would put one shared
			// instance into the list twice.
			waveRandom = new CWaveData(16, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 3, 1));
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
