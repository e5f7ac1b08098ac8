/*
 * Fills the inherited waves collection with six hand-written waves of Sheriffs and Dogs for one
 * map, then calls CalculateRewardsPerZombie. Each wave is a CWaveData built from fOffset plus a
 * constant. Because fOffset is 0, the starts are 0, 18, 28, 42, 60 and 70. Units are added one by
 * one through AddUnit with a type, a float value and two integers.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave144 : CConfigEnemyWave
	{
		public CConfigEnemyWave144()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// With fOffset at 0 each wave's start equals its added constant; raising it moves
			// every wave by the same amount.
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 1.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 1.0f, 2, 1));
			this.waves.Add (tWaveData);

			// Five Sheriffs with float arguments 0, 1, 4, 8 and 9; the first two use third
			// argument 1 and the last three use 2.
			tWaveData = new CWaveData (fOffset + 18.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 1.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 4.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 8.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 9.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 28.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 42.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 1.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Sheriff, 1.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 60.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			// The last wave holds two Dogs with third arguments 1 and 2.
			tWaveData = new CWaveData (fOffset + 70.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			// Runs after all waves are added; the total is 19 units (4, 5, 2, 4, 2 and 2 per
			// wave).
			CalculateRewardsPerZombie ();
		}

	}
}
