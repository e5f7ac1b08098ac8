/*
 * Adds three EWaveType.None waves. The first two are identical Surgery groups built with 0 and 8.
 * The third, built with 18, has one Doctor entry whose last argument is 2, unlike the 1 used by
 * every other entry here.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave16 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 3, 1, 1));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(8, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 3, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 0, 2, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Surgery, 3, 1, 1));
			waves.Add(waveRandom);

			waveRandom = new CWaveData(18, EWaveType.None);
			waveRandom.AddUnit(new CUnitData(EEnemyType.Doctor, 0, 2, 2));
			waves.Add(waveRandom);

			// Called once, after all three waves have been added.
			CalculateRewardsPerZombie();
		}
	}
}
