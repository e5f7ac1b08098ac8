/*
 * Builds two identical Dog waves at starts 0 and 10, then calculates rewards. Each wave holds four
 * Dogs: a pair at float 0 with third arguments 1 and 2, and a pair at float 3 with 4 and 5.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave151 : CConfigEnemyWave
	{
		public CConfigEnemyWave151()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// At 0, the second wave starts exactly 10 after the first.
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			// Second pair of the wave: float argument 3 with third arguments 4 and 5.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 5, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 10.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 5, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
