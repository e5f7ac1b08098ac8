/*
 * Hands wave setup to GenerateBonusRoundEnemy with PrisonerBaby, then computes rewards.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave10 : CConfigEnemyWave
	{
		protected override void InitMapEnemyWaves()
		{
			GenerateBonusRoundEnemy(EEnemyType.PrisonerBaby);

			CalculateRewardsPerZombie();
		}
	}
}
