/*
 * Builds one wave of six Prisoner and two Rat entries. The Add calls are grouped by third number,
 * not ordered by the second number.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave51 : CConfigEnemyWave {
    public CConfigEnemyWave51 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 4, 3, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 8, 2, 1));

      // These Prisoners pass third number 1 with second numbers 6, 8 and 10, following the group
      // on 3 with 0, 2 and 4.
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 6, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 8, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 10, 1, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
