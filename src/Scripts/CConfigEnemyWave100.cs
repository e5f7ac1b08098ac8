/*
 * Builds two waves, football players and then mole rats, appends them to the inherited waves list,
 * and computes per-zombie rewards only after both are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave100 : CConfigEnemyWave
    {
        public CConfigEnemyWave100()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.PrisonerPro);
            CalculateRewardsPerZombie();
        }
    }
}
