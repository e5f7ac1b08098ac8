/*
 * Fills this level through GenerateBonusRoundEnemy with Rat as the enemy type, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave60 : CConfigEnemyWave
    {
        public CConfigEnemyWave60() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.Rat);

            CalculateRewardsPerZombie();
        }
    }
}
