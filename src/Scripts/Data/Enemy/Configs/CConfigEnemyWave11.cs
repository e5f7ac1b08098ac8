/*
 * Defines one EWaveType.None wave of five Surgery entries whose first unit arguments step by 4 (0,
 * 4, 8, 12, 16). CalculateRewardsPerZombie is called after the wave is added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave11 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 4, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 8, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 12, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 16, 2, 1));

			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
