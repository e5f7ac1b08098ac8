/*
 * Builds three waves from Prisoner, Terrorist and Rat entries and adds them to waves in order
 * before CalculateRewardsPerZombie runs.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave43 : CConfigEnemyWave {
    public CConfigEnemyWave43 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 2));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 2));
      
      wave.AddUnit (new CUnitData (EEnemyType.Terrorist, 2, 4, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Terrorist, 3, 3, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 10, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 4, 1, 1));
      waves.Add (wave);

      // This wave gets the same first argument as the Rat wave, t + 10, which is 10. Both are
      // passed to waves.Add, the Rat wave first.
      wave = new CWaveData (t + 10, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 12, 3, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 12, 4, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
