/*
 * Fills waves through the inherited GenerateBonusRoundEnemy with Clown, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave40 : CConfigEnemyWave {
    public CConfigEnemyWave40 () {

    }
     
    protected override void InitMapEnemyWaves () {      
      GenerateBonusRoundEnemy (EEnemyType.Clown);
      CalculateRewardsPerZombie();      
    }
  }
}
