/*
 * Adds a wave built with 0 holding one Burned entry whose last argument is 3. It then adds a wave
 * built with 10 of four Burned entries, paired at 4 and 8 with second arguments 1 and 2.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave4 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 0, 1, 3));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(10, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 4, 1, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 4, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 8, 1, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 8, 2, 1));
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
