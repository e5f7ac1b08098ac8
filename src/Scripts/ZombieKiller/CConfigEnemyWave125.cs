/*
 * Delegates to GenerateBonusRoundEnemy with Scorpion and then calls CalculateRewardsPerZombie; no
 * CWaveData is built here.
 */
namespace ZombieKiller {
	public class CConfigEnemyWave125 : CConfigEnemyWave {
		public CConfigEnemyWave125() {
		}
		
		protected override void InitMapEnemyWaves () {

			GenerateBonusRoundEnemy (EEnemyType.Scorpion);

			CalculateRewardsPerZombie ();
		}
	}
}
