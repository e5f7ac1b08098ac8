/*
 * Builds one wave of sixteen Bat entries. The first three groups of four each cover third numbers
 * 1 to 4, while the last group covers only 1 and 2, twice each.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave49 : CConfigEnemyWave {
    public CConfigEnemyWave49 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 4, 1));

      // In this group, the pair with third numbers 1 and 2 passes 3 as the second number, larger
      // than the 2 passed by the pair with 3 and 4.
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 3, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 3, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 4, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Bat, 8, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 8, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 8, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 8, 4, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Bat, 12, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 12, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 16, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 16, 2, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
