/*
 * Builds two waves, three Prisoner entries and then a single Rat entry, at first arguments 0 and
 * 6.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave41 : CConfigEnemyWave {
    public CConfigEnemyWave41 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 1, 1));
      waves.Add (wave);

      // t is still 0 here, so this Rat wave's first argument is 6.
      wave = new CWaveData (t + 6, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
