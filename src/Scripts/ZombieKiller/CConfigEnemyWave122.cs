/*
 * Fills the inherited waves list with three Scorpion-only CWaveData entries, built with first
 * arguments 0, 20 and 35. It then calls CalculateRewardsPerZombie. Each wave has three units: two
 * share float 0 and one sits at float 4. The first and third waves are identical, on ints 2, 3, 2,
 * while the middle wave uses 1, 4, 1.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave122 : CConfigEnemyWave {
		public CConfigEnemyWave122() {
		}

		protected override void InitMapEnemyWaves () {
			CWaveData waveData;
			float offsetWave = 0f;
			

			waveData = new CWaveData(offsetWave + (0f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 4f, 2));

			 waves.Add(waveData);

			waveData = new CWaveData(offsetWave + (20f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 1));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 4));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 4f, 1));

			 waves.Add(waveData);
			
			 
			waveData = new CWaveData(offsetWave + (35f), EWaveType.None);
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 2));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 0f, 3));
			waveData.AddUnit(new CUnitData(EEnemyType.Scorpion, 4f, 2));

			 waves.Add(waveData);

			// Called after the final waves.Add; moving it earlier would run it before all three
			// waves are in the list.
			CalculateRewardsPerZombie ();
			
		}
	}
}
