/*
 * Builds two waves at first arguments 0 and 17. The first holds four identical Prisoner entries
 * plus two Rats; the second holds three identical Prisoner entries.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave44 : CConfigEnemyWave {
    public CConfigEnemyWave44 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      // The Rat entries pass 7 and 9 as their second number and 1 and 2 as their third, while each
      // Prisoner passes 0 for both.
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 7, 1, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Rat, 9, 2, 1));
      waves.Add (wave);

      wave = new CWaveData (t + 17, EWaveType.None);
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Prisoner, 0, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
