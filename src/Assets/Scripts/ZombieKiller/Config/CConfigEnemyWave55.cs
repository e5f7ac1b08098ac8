/*
 * Builds two waves, four Rat entries and then three Bat entries, at first arguments 0 and 12, and
 * adds both before CalculateRewardsPerZombie.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave55 : CConfigEnemyWave {
    public CConfigEnemyWave55 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 4, 3, 1));
      // The fourth Rat breaks the run on third number 3, passing 8 and 1 as its second and third
      // numbers.
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 8, 1, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 12, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 4, 3, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
