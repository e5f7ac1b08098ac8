/*
 * Builds one wave of six Bat and two Rat entries. Because t starts at 4, the wave's first argument
 * is 4 rather than 0.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave52 : CConfigEnemyWave {
    public CConfigEnemyWave52 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 4;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 4, 3, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 8, 2, 1));

      // The Bats on third number 1 pass second numbers 6, 8 and 10, continuing the 0, 2, 4 run
      // used on third number 3.
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 6, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 8, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 10, 1, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
