/*
 * Builds one wave of three Clown entries and adds it to waves. Its first argument is t + 6, which
 * is 6 because t starts at 0.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave31 : CConfigEnemyWave {
    public CConfigEnemyWave31 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t + 6, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 5, 1, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie ();
    }
  }
}
