/*
 * Defines four waves with start values of fOffset plus 0, 9, 18 and 27. They hold 5, 5, 4 and 4
 * entries (18 in all) of Industrial, MiniWorm, Dog and Trenchcoat. Within each wave the second
 * CUnitData value rises by 1.0 from 0, so no two entries of a wave share it.
 * CalculateRewardsPerZombie runs once all four waves are in this.waves.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave169 : CConfigEnemyWave
	{
		public CConfigEnemyWave169()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			// tWaveData is reused for all four waves, so each this.waves.Add must come before the
			// next new CWaveData.
			CWaveData tWaveData;
			float fOffset = 0.0f;
		
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 3.0f, 10, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 9f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 2.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 3.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 5, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 18f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 2.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 27f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 3.0f, 10, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
