/*
 * Builds two waves of mostly Prisoner entries, each with one Clown, at first arguments 0 and 15.
 * Every entry passes 0 as its third CUnitData number.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave34 : CConfigEnemyWave {
    public CConfigEnemyWave34 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // Each of the four identical Prisoner calls constructs its own CUnitData object. The later
      // Clown and Prisoner pair both pass 5 as the second number.
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 5, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 5, 0, 1));
      waves.Add (wave);

      // Repeats the first wave's layout without its last Prisoner entry, starting from t + 15.
      wave = new CWaveData (t + 15, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 5, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
