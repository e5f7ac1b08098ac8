/*
 * Builds one wave holding a BossMutant entry followed by two Clown entries whose second numbers
 * are 16 and 32. Because t starts at 4, the wave's first argument is 4.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave39 : CConfigEnemyWave {
    public CConfigEnemyWave39 () {

    }
     
    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 4;
      
      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.BossMutant, 0, 5, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 16, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 32, 1, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();      
    }
  }
}
