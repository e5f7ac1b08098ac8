/*
 * Builds one wave of seven Clown entries whose second CUnitData numbers are 0, 0, 2, 8, 16, 16 and
 * 24.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave38 : CConfigEnemyWave {
    public CConfigEnemyWave38 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // Entries that share a second number, 00 and 16, are still separate CUnitData objects. The
      // leading zeros change nothing.
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 00, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 00, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 02, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 08, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 16, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 16, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 24, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
