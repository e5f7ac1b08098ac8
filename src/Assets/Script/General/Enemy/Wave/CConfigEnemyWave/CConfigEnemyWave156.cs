/*
 * Builds four waves at starts 0, 12, 25 and 33. They alternate between a Trenchcoat pair or
 * MiniWorm pair and two six-Dog bursts. Each wave is filled with AddUnit, added to the inherited
 * waves collection, and followed at the end by CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave156 : CConfigEnemyWave
	{
		public CConfigEnemyWave156()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// fOffset at 0 makes the four starts equal their constants; changing it moves all of
			// them.
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 10, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 12.0f, EWaveType.None);
			// Dogs with third argument 6 in two runs: floats 0 to 2, then 8 to 10.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 8.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 9.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 25.0f, EWaveType.None);
			// MiniWorm pair at float 0, with third arguments 4 and 5.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 33.0f, EWaveType.None);
			// Same six-Dog pattern as the wave at 12, starting at 33 instead.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 8.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 9.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 6, 1));
			this.waves.Add (tWaveData);

			// Called after 16 units in four waves (2, 6, 2 and 6).
			CalculateRewardsPerZombie ();
		}
	}
}
