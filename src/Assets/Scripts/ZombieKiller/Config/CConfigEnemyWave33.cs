/*
 * Builds three waves mixing Prisoner, Terrorist and Clown entries. Their first arguments are 0, 12
 * and 24, since t stays 0. All three are added to waves before CalculateRewardsPerZombie is
 * called.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave33 : CConfigEnemyWave {
    public CConfigEnemyWave33 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // These two Prisoner entries pass 2 as the last CUnitData number, where every other entry in
      // this method passes 1.
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 2));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 2));
      
      wave.AddUnit (new CUnitData (EEnemyType.Terrorist, 2, 4, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Terrorist, 3, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 12, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 4, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 4, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 8, 1, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 24, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 4, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
