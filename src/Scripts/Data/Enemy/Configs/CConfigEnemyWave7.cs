/*
 * Builds four one-Terrorist EWaveType.None waves in a loop, then computes per-zombie rewards.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave7 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom;
			int             enemies = 0;
			float           time = 0;

			for (int i = 0; i < 4; i++)
			{
				// For i = 0..3, time stays 0, so the wave arguments are 0, 1, 2 and 3. The unit
				// arguments are enemies * 4.8, giving 0, 4.8, 9.6 and 14.4.
				waveRandom = new CWaveData(time + (i * 1), EWaveType.None);
				waveRandom.AddUnit(new CUnitData(EEnemyType.Terrorist, enemies * 4.8f, 0, 1));
				waves.Add(waveRandom);

				enemies++;
			}

			CalculateRewardsPerZombie();
		}
	}
}
