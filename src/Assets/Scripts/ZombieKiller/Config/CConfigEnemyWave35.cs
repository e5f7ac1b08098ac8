/*
 * Builds two waves, a Clown pair and then a Soldier pair, and adds them to waves in that order.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave35 : CConfigEnemyWave {
    public CConfigEnemyWave35 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 2, 1));
      waves.Add (wave);

      // With t at 0, this wave gets 6 as its first argument.
      wave = new CWaveData (t + 6, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 0, 2, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
