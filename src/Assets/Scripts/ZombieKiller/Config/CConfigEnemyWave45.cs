/*
 * Builds two waves, three Rat entries and then four Bat entries, at first arguments 0 and 10.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave45 : CConfigEnemyWave {
    public CConfigEnemyWave45 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 10, EWaveType.None);
      // The Bats come in two pairs: third numbers 1 and 2 with second number 0, then third numbers
      // 3 and 4 with second number 2.
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 4, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
