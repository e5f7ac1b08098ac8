/*
 * Adds a wave of two Doctor entries sharing first unit argument 0. It then adds a wave built with
 * 17 whose five Surgery entries step through 0, 4, 10, 15 and 20, with second arguments
 * alternating 2 and 3. Rewards are computed last.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave15 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 0, 2, 1));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(17, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 4, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 10, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 15, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 20, 3, 1));
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
