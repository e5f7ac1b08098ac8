/*
 * Builds two waves for one map and then calculates rewards. A Trenchcoat pair starts at 0 and an
 * Industrial pair starts at 6.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave160 : CConfigEnemyWave
	{
		public CConfigEnemyWave160()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// Trenchcoats at float 0, with third arguments 9 and 10.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 10, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 6f, EWaveType.None);
			// Industrials at float 0, with third arguments 7 and 2.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
