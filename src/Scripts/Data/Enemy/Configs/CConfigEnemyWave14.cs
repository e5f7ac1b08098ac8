/*
 * Adds two waves: one built with 0 holding a single Doctor entry, then one built with 15 holding
 * three Surgery entries at 0, 4 and 10. The reward calculation follows.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave14 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 0, 3, 1));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(15, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 4, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 10, 3, 1));
			
			waves.Add(waveRandom);

			CalculateRewardsPerZombie();
		}
	}
}
