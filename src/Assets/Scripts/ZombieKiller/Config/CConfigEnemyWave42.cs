/*
 * Builds one wave of three Rat entries whose third CUnitData numbers are 1, 2 and 3.
 * CalculateRewardsPerZombie is called only after that wave is added to waves.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave42 : CConfigEnemyWave {
    public CConfigEnemyWave42 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 3, 1));
      waves.Add (wave);
    
      CalculateRewardsPerZombie();
    }
  }
}
