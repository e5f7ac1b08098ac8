/*
 * Builds three waves at 0, 10 and 20 from Dogs and MiniWorms and appends each to the inherited
 * waves collection. CalculateRewardsPerZombie runs after the third. Every unit with third argument
 * 6 is a Dog.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave153 : CConfigEnemyWave
	{
		public CConfigEnemyWave153()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// Base start; with 0 the waves begin at 0, 10 and 20.
			float fOffset = 0.0f;

			// Add new Dog
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 6, 1));
			this.waves.Add (tWaveData);

			// Add new Mini
			tWaveData = new CWaveData (fOffset + 10.0f, EWaveType.None);
			// Only the units with third arguments 4 and 5 become MiniWorms here; the two Dogs with
			// 6 at float 3 and 4 stay.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 20.0f, EWaveType.None);
			// Four Dogs, all with third argument 6, at float values 2, 3, 4 and 5. None starts at
			// float 0.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 3.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 4.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 5.0f, 6, 1));
			this.waves.Add (tWaveData);

			// Called after 12 units over three waves are added.
			CalculateRewardsPerZombie ();
		}

	}
}
