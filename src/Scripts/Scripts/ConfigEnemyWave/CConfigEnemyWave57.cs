/*
 * Builds a level's enemy schedule of three EWaveType.None waves and appends them in turn to the
 * inherited waves list: first five Soldier entries, then two Rat entries, then three Bat entries.
 * CalculateRewardsPerZombie runs only after the last wave is added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave57 : CConfigEnemyWave
    {
        public CConfigEnemyWave57() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 4f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 8f, 4, 1));
            waves.Add(wave);

            // With delta at 0, the three waves get 0, 12 and 15. Raising delta shifts all three by
            // the same amount.
            wave = new CWaveData(delta + 12, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 4f, 2, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 15, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 2f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 4f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
