/*
 * Builds a boss map with two waves that both start at 0. One holds a single BossButcher and the
 * other holds fourteen Dogs. CalculateRewardsPerZombie runs after both are added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave149 : CConfigEnemyWave
	{
		public CConfigEnemyWave149()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// fOffset is 0, the same value as the literal start of the boss wave, so both waves
			// share one start.
			float fOffset = 0.0f;

			// Boss
			tWaveData = new CWaveData (0.0f, EWaveType.None);
			// The boss is the only unit using third argument 7 and is added before the Dog wave.
			tWaveData.AddUnit (new CUnitData (EEnemyType.BossButcher, 0.0f, 7, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// Dogs come in pairs with third arguments 1 and 2, at float values 0, 10, 20, 30, 40,
			// 50 and 60. That is seven pairs, or 14 Dogs.
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 0.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 10.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 20.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 20.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 30.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 30.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 40.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 40.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 50.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 50.0f, 2, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 60.0f, 1, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, 60.0f, 2, 1));
			this.waves.Add (tWaveData);

			// Called last, with two waves and 15 units in the collection.
			CalculateRewardsPerZombie ();
		}

	}
}
