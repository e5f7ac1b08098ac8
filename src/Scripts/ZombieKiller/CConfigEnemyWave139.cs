/*
 * Delegates to GenerateBonusRoundEnemy with Dog and then calls CalculateRewardsPerZombie, building
 * no CWaveData itself.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave139 : CConfigEnemyWave {
		public CConfigEnemyWave139() {
		}
		
		protected override void InitMapEnemyWaves () {

			GenerateBonusRoundEnemy (EEnemyType.Dog);

			CalculateRewardsPerZombie ();
			
		}
	}
}
