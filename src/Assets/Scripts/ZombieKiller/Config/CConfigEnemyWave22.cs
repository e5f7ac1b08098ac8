/*
 * Config 22 adds two waves of type None, at t and t + 10, that is 0 and 10: four PrisonerBaby
 * units first, then three. CalculateRewardsPerZombie runs afterwards.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave22 : CConfigEnemyWave {
    public CConfigEnemyWave22 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      // Base of both wave starts; changing it moves them together and keeps the gap of 10.
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 3, 3, 1));
      waves.Add (wave);

      // The second wave has three PrisonerBaby units, with second arguments 0, 0 and 2.
      wave = new CWaveData (t + 10, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.PrisonerBaby, 2, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
