/*
 * Adds one wave of 25 Runners, all on int 0, and then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave140 : CConfigEnemyWave {
		public CConfigEnemyWave140() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			// i runs from 0 to 24 and is passed directly as the float, so units sit one apart: 0,
			// 1, and so on up to 24.
			for (float i = 0; i < 25; ++i) {
				waveData.AddUnit(new CUnitData(EEnemyType.Runner, i, 0));
			}
			waves.Add(waveData);
						
			CalculateRewardsPerZombie ();
		}
	}
}
