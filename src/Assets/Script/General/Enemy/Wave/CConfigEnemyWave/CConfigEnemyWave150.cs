/*
 * Leaves wave building to the inherited GenerateBonusRoundEnemy with Dog as the type, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
	public class CConfigEnemyWave150 : CConfigEnemyWave
	{
		public CConfigEnemyWave150()
		{
		}


		protected override void InitMapEnemyWaves()
		{
			GenerateBonusRoundEnemy(EEnemyType.Dog);
			CalculateRewardsPerZombie ();
		}

	}
}
