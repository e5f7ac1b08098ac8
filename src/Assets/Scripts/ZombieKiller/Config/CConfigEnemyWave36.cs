/*
 * Builds three waves at first arguments 0, 12 and 20: Soldier entries, then Clowns, then six
 * Prisoners. All three are added to waves before CalculateRewardsPerZombie runs.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave36 : CConfigEnemyWave {
    public CConfigEnemyWave36 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // The three Soldier entries differ only in their second CUnitData number, which steps 0, 1,
      // 2.
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 1, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 2, 0, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 12, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 0, 2, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 20, EWaveType.None);
      // The last four Prisoner entries pass 0 as the third number, while their second number steps
      // from 2 to 5.
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 2, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 2, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 3, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 4, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 5, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
