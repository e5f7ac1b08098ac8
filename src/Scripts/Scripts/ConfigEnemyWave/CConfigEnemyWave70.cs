/*
 * Fills this level through GenerateBonusRoundEnemy with Spider as the enemy type, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave70 : CConfigEnemyWave
    {
        public CConfigEnemyWave70() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.Spider);

            CalculateRewardsPerZombie();
        }
    }
}
