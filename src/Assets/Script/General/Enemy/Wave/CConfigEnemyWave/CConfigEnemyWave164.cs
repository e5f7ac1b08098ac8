/*
 * Calls GenerateBonusRoundEnemy with Dog, then CalculateRewardsPerZombie, in that order.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave164 : CConfigEnemyWave
	{
		public CConfigEnemyWave164()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			GenerateBonusRoundEnemy(EEnemyType.Dog);
			CalculateRewardsPerZombie ();
		}

	}
}
