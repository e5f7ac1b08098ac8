/*
 * Builds three identical Dog waves starting at 0, 20 and 30. Each is filled by a loop, and
 * CalculateRewardsPerZombie runs after the third wave is added.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave145 : CConfigEnemyWave
	{
		public CConfigEnemyWave145()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			CWaveData tWaveData;
			float fOffset = 0.0f;

			tWaveData = new CWaveData (fOffset, EWaveType.None);
			// The float counter takes 0 to 4, so five Dogs get float arguments 0, 2.6, 5.2, 7.8
			// and 10.4, all with third argument 0.
			for (float i = 0.0f; i < 5.0f; i++) {
				tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, i * 2.6f, 0, 1));
			}
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 20.0f, EWaveType.None);
			for (float i = 0.0f; i < 5.0f; i++) {
				tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, i * 2.6f, 0, 1));
			}
			this.waves.Add (tWaveData);

			tWaveData = new CWaveData (fOffset + 30.0f, EWaveType.None);
			for (float i = 0.0f; i < 5.0f; i++) {
				tWaveData.AddUnit (new CUnitData (EEnemyType.Dog, i * 2.6f, 0, 1));
			}
			this.waves.Add (tWaveData);

			CalculateRewardsPerZombie ();
		}

	}
}
