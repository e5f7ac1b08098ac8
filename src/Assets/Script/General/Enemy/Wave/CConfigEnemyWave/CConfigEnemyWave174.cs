/*
 * Defines seven waves at fOffset plus 0, 10, 20 and so on up to 60. The first holds a single
 * Boss4Hands entry with third value 8. Each later wave holds a Dog pair with third values 1 and 2
 * at second value 0. The waves at 30 and 50 also add an Industrial at second value 2.0, with third
 * value 3 and 7. That makes fifteen entries; CalculateRewardsPerZombie is called after the last
 * wave is added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave174 : CConfigEnemyWave
	{
		public CConfigEnemyWave174()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			// tWaveData is replaced for each wave, so each Add below must come before the next
			// assignment.
			CWaveData tWaveData;
			float fOffset = 0.0f;
		
			tWaveData = new CWaveData (fOffset, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Boss4Hands, 0.0f, 8, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 10f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 20f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 30f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 2.0f, 3, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 40f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 50f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Industrial, 2.0f, 7, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 60f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
