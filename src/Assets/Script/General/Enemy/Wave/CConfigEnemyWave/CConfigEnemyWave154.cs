/*
 * Builds three waves for one map. A single Trenchcoat starts at 0, eight Dogs start at 10, and two
 * MiniWorms start at 22. CalculateRewardsPerZombie is called after all are added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave154 : CConfigEnemyWave
	{
		public CConfigEnemyWave154()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// Lone Trenchcoat with third argument 9.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 10.0f, EWaveType.None);
			// Dogs with third argument 6 appear at float values 0, 0, 12, 13, 14 and 15. A pair at
			// float 6 uses third arguments 2 and 7.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 6.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 6.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 12.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 13.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 14.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 15.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 22.0f, EWaveType.None);
			// Two MiniWorms at float 0 with third arguments 4 and 5.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			this.waves.Add (tWaveData);

			// Runs after three waves holding 11 units.
			CalculateRewardsPerZombie ();
		}

	}
}
