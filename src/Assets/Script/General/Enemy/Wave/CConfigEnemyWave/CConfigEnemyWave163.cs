/*
 * Builds a single wave of sixteen Dog entries whose second CUnitData value rises by 1.0 from 0 to
 * 15, while the last two values stay 0 and 1. CalculateRewardsPerZombie is called after the wave
 * is added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave163 : CConfigEnemyWave
	{
		public CConfigEnemyWave163()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;
		
			// Every AddUnit must come before this.waves.Add below, and the reward calculation runs
			// after it, so new entries belong above the Add.
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 5.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 6.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 7.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 8.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 9.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 11.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 12.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 13.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 14.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 15.0f, 0, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
