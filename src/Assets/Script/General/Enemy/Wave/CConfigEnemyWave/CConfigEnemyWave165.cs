/*
 * Builds one long wave of twenty-five entries that alternate Dog and Industrial, with the second
 * CUnitData value stepping by 1.0 from 0 to 24: Dog on even values (13 entries), Industrial on odd
 * ones (12 entries). The last two values stay 0 and 1 throughout. CalculateRewardsPerZombie is
 * called only after the wave is in this.waves.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave165 : CConfigEnemyWave
	{
		public CConfigEnemyWave165()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;
		
			// All 25 entries share this one wave; apart from the type, the only value that differs
			// between them is the second one.
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 1.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 3.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 5.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 6.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 7.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 8.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 9.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 11.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 12.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 13.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 14.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 15.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 16.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 17.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 18.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 19.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 20.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 21.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 22.0f, 0, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 23.0f, 0, 1));
			// The last entry is a Dog at 24.0, which keeps the even/odd pattern, so the wave both
			// opens and closes with a Dog.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 24.0f, 0, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
