/*
 * Builds two waves, five Soldier entries and then two Rat entries, at first arguments 0 and 12.
 * CalculateRewardsPerZombie is called after both are added.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave56 : CConfigEnemyWave {
    public CConfigEnemyWave56 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // The Soldier second numbers step by 2 from 0 to 8, while their third numbers are 3, 3, 3, 1
      // and 4.
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 4, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 6, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 8, 4, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 12, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 4, 2, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
