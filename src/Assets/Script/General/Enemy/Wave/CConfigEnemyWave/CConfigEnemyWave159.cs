/*
 * Builds five waves for one map: three small MiniWorm waves, a Dog pair and a Trenchcoat pair. In
 * the order added, their starts are 0, 10, 20, 45 and 40. Each CWaveData is filled through AddUnit
 * and appended to the inherited waves collection. CalculateRewardsPerZombie is called after all
 * five are in.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave159 : CConfigEnemyWave
	{
		public CConfigEnemyWave159()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// Three MiniWorms with third argument 3 at floats 0, 1 and 2.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 2.0f, 3, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 10f, EWaveType.None);
			// Three MiniWorms: float 0 with third arguments 4 and 5, then float 6 with 4.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 6.0f, 4, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 20, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 2.0f, 3, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 45f, EWaveType.None);
			// Two Dogs with third argument 6 at floats 0 and 1.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 40f, EWaveType.None);
			// Trenchcoats with third arguments 9 and 10, at floats 0 and 1.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 1.0f, 10, 1));
			this.waves.Add (tWaveData);

			// Called after 13 units over five waves (3, 3, 3, 2 and 2).
			CalculateRewardsPerZombie ();
		}

	}
}
