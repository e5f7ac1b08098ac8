/*
 * Adds an EWaveType.Trigger wave of eight entries, mostly PrisonerBaby plus one Terrorist, whose
 * first unit arguments run from 0 to 20. It then adds an EWaveType.Sleeper wave built with 11
 * holding one BossPriest, and computes rewards.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave9 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			CWaveData       waveRandom = new CWaveData(0, EWaveType.Trigger);
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 0, 1, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 0, 3, 1));
			// From here on the entries pass 0 as their second argument, unlike the 1 and 3 used by
			// the first two.
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 6, 0, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 8, 0, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.Terrorist, 10, 0, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 16, 0, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 17, 0, 1));
			waveRandom.AddUnit(new CUnitData(EEnemyType.PrisonerBaby, 20, 0, 1));

			waves.Add(waveRandom);

			waveRandom = new CWaveData(11, EWaveType.Sleeper);
			waveRandom.AddUnit(new CUnitData(EEnemyType.BossPriest, 0, 4, 1));
			
			waves.Add(waveRandom);
			
			CalculateRewardsPerZombie();
		}
	}
}
