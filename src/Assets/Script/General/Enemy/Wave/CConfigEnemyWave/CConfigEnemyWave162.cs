/*
 * Defines a fixed five-wave level as data: each CWaveData gets a start value of fOffset plus a
 * constant (0, 8, 25, 30, 38) and a list of CUnitData entries, fifteen in all, of Industrial, Dog,
 * Trenchcoat and MiniWorm. CalculateRewardsPerZombie is called once every wave is in this.waves.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave162 : CConfigEnemyWave
	{
		public CConfigEnemyWave162()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			// One variable serves every wave, so each wave must be added to this.waves before the
			// variable is reassigned, or that wave is lost.
			CWaveData tWaveData;
			// Changing fOffset shifts all five waves together, keeping their spacing.
			float fOffset = 0.0f;
		
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 2.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 8f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 1.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 6.0f, 6, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 7.0f, 6, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 25f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 9, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Trenchcoat, 0.0f, 10, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 30f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 7, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 2.0f, 4, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 38f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 3.0f, 3, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
