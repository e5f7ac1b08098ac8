/*
 * Builds one wave of three Bat, two Soldier and one Rat entry. The Rat entry passes the same 6 and
 * 1 as the first Soldier, so two entries share those numbers but differ in enemy type.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave53 : CConfigEnemyWave {
    public CConfigEnemyWave53 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 2, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Bat, 4, 3, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 6, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 8, 2, 1));

      wave.AddUnit (new CUnitData (EEnemyType.Rat, 6, 1, 1));
      waves.Add (wave);    

      CalculateRewardsPerZombie();
    }
  }
}
