/*
 * Fills the level's waves with a bonus round of mole rats from the base helper, then computes
 * per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave114 : CConfigEnemyWave
    {
        public CConfigEnemyWave114()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.MoleRat);
            CalculateRewardsPerZombie();
        }
    }
}
