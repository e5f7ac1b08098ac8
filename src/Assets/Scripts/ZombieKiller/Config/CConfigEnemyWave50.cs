/*
 * Fills waves through the inherited GenerateBonusRoundEnemy with Bat, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave50 : CConfigEnemyWave {
    public CConfigEnemyWave50 () {

    }
     
    protected override void InitMapEnemyWaves () {      
      GenerateBonusRoundEnemy (EEnemyType.Bat);
      CalculateRewardsPerZombie();      
    }
  }
}
