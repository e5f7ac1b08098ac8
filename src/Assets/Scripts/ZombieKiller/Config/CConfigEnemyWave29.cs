/*
 * Builds a single wave holding one BossBat entry. Because t starts at 4, the wave's first argument
 * is 4 rather than 0.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave29 : CConfigEnemyWave {
    public CConfigEnemyWave29 () {

    }
     
    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 4;
      
      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.BossBat, 0, 5, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();      
    }
  }
}
