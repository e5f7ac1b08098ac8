/*
 * Config 20 lists no waves by hand: GenerateBonusRoundEnemy gets EEnemyType.Surgery, and rewards
 * are calculated afterwards.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave20 : CConfigEnemyWave {
    public CConfigEnemyWave20 () {

    }

    protected override void InitMapEnemyWaves () {
      GenerateBonusRoundEnemy(EEnemyType.Surgery);
      CalculateRewardsPerZombie();
    }
  }
}
