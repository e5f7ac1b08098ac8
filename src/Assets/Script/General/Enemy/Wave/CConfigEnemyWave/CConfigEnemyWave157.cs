/*
 * Builds a MiniWorm-only map of four waves at starts 0, 10, 20 and 35. Two patterns alternate:
 * four MiniWorms with third argument 3 at floats 0 to 3, and two pairs with third arguments 4 and
 * 5 at floats 0 and 6. Each wave goes into the inherited waves collection through Add.
 * CalculateRewardsPerZombie runs after the fourth.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave157 : CConfigEnemyWave
	{
		public CConfigEnemyWave157()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			// Base start; at 0 the starts are 0, 10, 20 and 35.
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// Four MiniWorms sharing third argument 3, one per float step from 0 to 3.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 2.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 3.0f, 3, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 10f, EWaveType.None);
			// Two pairs: float 0 with third arguments 4 and 5, then float 6 with the same pair.
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 6.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 6.0f, 5, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 20.0f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 1.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 2.0f, 3, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 3.0f, 3, 1));
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 35f, EWaveType.None);
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 0.0f, 5, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 6.0f, 4, 1));
			tWaveData.AddUnit (new CUnitData (EEnemyType.MiniWorm, 6.0f, 5, 1));
			this.waves.Add (tWaveData);

			// Runs once with 16 MiniWorms in four waves.
			CalculateRewardsPerZombie ();
		}


	}
}
