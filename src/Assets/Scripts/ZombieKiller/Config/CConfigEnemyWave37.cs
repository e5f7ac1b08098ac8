/*
 * Builds one wave of nine entries, seven Clown and two Soldier. Every entry passes 0 and 1 as its
 * last two CUnitData numbers.
 */
namespace ZombieKiller {
  public class CConfigEnemyWave37 : CConfigEnemyWave {
    public CConfigEnemyWave37 () {

    }

    protected override void InitMapEnemyWaves () {
      CWaveData wave;
      float t = 0;

      wave = new CWaveData (t, EWaveType.None);
      // Numbers such as 04 and 08 are ordinary decimal int literals, because C# has no octal form,
      // so 08 means eight.
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 00, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 04, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 08, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 12, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 16, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 28, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 32, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Soldier, 36, 0, 1));
      wave.AddUnit (new CUnitData (EEnemyType.Clown, 44, 0, 1));
      waves.Add (wave);

      CalculateRewardsPerZombie();
    }
  }
}
