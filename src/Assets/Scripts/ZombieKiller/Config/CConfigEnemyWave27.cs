/*
 * Config 27 adds three waves of type None at 0, 8 and 16, four units each, 12 in all: 6
 * PrisonerBaby, 3 Prisoner and 3 Runner. Rewards are calculated once the third wave is in waves.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave27 : CConfigEnemyWave {
    public CConfigEnemyWave27 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      // The first wave is mostly PrisonerBaby, with one Prisoner at second argument 1.
      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 2, 3, 1));
      waves.Add (wave);

      // The second wave, at 8, pairs a Prisoner and a Runner at second argument 0.
      wave = new CWaveData (t + 8, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Runner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 2, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 16, EWaveType.None);
      // The last wave, at 16, has two Runner units at second argument 0, then a Prisoner and a
      // PrisonerBaby.
      wave.AddUnit (new CUnitData (EEnemyType.Runner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Runner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 1, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 2, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
