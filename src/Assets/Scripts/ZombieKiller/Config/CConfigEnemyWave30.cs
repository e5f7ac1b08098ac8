/*
 * Fills waves through the inherited GenerateBonusRoundEnemy with Prisoner, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave30 : CConfigEnemyWave {
    public CConfigEnemyWave30 () {

    }
     
    protected override void InitMapEnemyWaves () {      
      GenerateBonusRoundEnemy (EEnemyType.Prisoner);
      CalculateRewardsPerZombie();      
    }
  }
}
