/*
 * Sets up a level of five identical Prisoner waves, each holding the same four CUnitData entries
 * and each using EWaveType.None. The waves are spaced by adding 0, 5, 10, 15 and 20 to delta.
 * CalculateRewardsPerZombie runs after the last wave is appended to the inherited waves list.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave58 : CConfigEnemyWave
    {
        public CConfigEnemyWave58() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            // Every wave repeats one pattern: two entries at 0f with third arguments 3 and 2, one
            // at 1f with 2, and one at 2f with 1, all with a fourth argument of 1. Each wave is
            // typed out separately, so a change to one must be made in all five to keep them
            // matching.
            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 2f, 1, 1));
            waves.Add(wave);

            // With delta at 0, the offsets give the five waves 0, 5, 10, 15 and 20.
            wave = new CWaveData(delta + 5, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 2f, 1, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 10, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 2f, 1, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 15, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 2f, 1, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 20, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 2f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
