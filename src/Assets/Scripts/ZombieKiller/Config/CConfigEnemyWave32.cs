/*
 * Builds two waves, first three Clown entries and then six Prisoner entries. Both are added to
 * waves in that order before CalculateRewardsPerZombie runs.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave32 : CConfigEnemyWave {
    public CConfigEnemyWave32 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 3, 1));
      waves.Add (wave);

      // With t at 0, this wave's first argument is 12. Its Prisoner entries come in pairs that
      // share the second CUnitData number: 0, 2 and 10.
      wave = new CWaveData (t + 12, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 10, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 10, 2, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
