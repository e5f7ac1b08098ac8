/*
 * Config 21 puts one wave of type None with four PrisonerBaby units, starting at t = 0, into waves
 * before CalculateRewardsPerZombie runs.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave21 : CConfigEnemyWave {
    public CConfigEnemyWave21 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 1, 1));
      // Same second argument 0 as the unit above; the next two use 2 and 4.
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 2, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 4, 3, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
