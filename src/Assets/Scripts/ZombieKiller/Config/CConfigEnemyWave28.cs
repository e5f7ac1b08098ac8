/*
 * Builds three CWaveData waves in the InitMapEnemyWaves override, filling each with CUnitData
 * entries through AddUnit and appending it to the inherited waves list. CalculateRewardsPerZombie
 * is called only after the last Add. Each wave's first argument is t plus an offset, so with t at
 * 0 the three waves get 0, 7 and 16.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave28 : CConfigEnemyWave {
    public CConfigEnemyWave28 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 0, 1));
      // The three identical PrisonerBaby lines each construct a separate CUnitData object.
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 7, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 16, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Runner, 0, 1, 2));
      wave.AddUnit (new CUnitData (EEnemyType.Runner, 0, 2, 2));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
