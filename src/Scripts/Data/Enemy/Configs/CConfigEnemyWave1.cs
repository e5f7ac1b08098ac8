/*
 * Builds a single EWaveType.None wave of three Burned entries, two sharing first unit argument 0
 * and one at 8, then computes per-zombie rewards.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave1 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 0, 1, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Burned, 8, 2, 1));

			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
