/*
 * Builds one wave of sixteen Prisoner entries in four groups of four. Each group covers third
 * numbers 1 to 4, and the second number grows from group to group, so later groups pass larger
 * values.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave48 : CConfigEnemyWave {
    public CConfigEnemyWave48 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 4, 1));

      // Within each group after the first, entries with third numbers 1 and 2 share one second
      // number, and entries with 3 and 4 share a larger one: 2 and 6, then 8 and 12, then 14 and
      // 16.
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 6, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 6, 4, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 8, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 8, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 12, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 12, 4, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 14, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 14, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 16, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 16, 4, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
