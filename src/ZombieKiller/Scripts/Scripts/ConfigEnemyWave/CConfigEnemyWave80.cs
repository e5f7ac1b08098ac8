/*
 * Fills this level through GenerateBonusRoundEnemy with PrisonerPro as the enemy type, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave80 : CConfigEnemyWave
    {
        public CConfigEnemyWave80() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.PrisonerPro);

            CalculateRewardsPerZombie();
        }
    }
}
