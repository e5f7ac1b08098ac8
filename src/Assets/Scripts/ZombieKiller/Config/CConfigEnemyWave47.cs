/*
 * Builds one wave of nine entries, six Rat and three Bat. Every entry passes 0 and 1 as its last
 * two CUnitData numbers.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave47 : CConfigEnemyWave {
    public CConfigEnemyWave47 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // The zero-padded literals are decimal ints, so the second numbers run 0, 4, 8, 12, 16, 28,
      // 32, 34, 38.
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 00, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 04, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 08, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 12, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 16, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 28, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 32, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 34, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 38, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
