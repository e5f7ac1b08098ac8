/*
 * Builds four waves of scorpions only, whose integer values switch between 2,3 and 1,4 from one
 * wave to the next, appends them to waves and computes per-zombie rewards after the fourth is
 * added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave118 : CConfigEnemyWave
    {
        public CConfigEnemyWave118()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            // Starts at 0 with three scorpions, a pair at offset 0 and one more at 4.
            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            waves.Add(lWave);

            // Starts at 0 + 20 = 20; the same three-unit shape, using values 1 and 4.
            lWave = new CWaveData(dDelta + 20.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 1));
            waves.Add(lWave);

            // Starts at 0 + 30 = 30 and is identical to the first wave.
            lWave = new CWaveData(dDelta + 30.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            waves.Add(lWave);

            // Starts at 0 + 45 = 45; four scorpions, a pair at offset 0 and single units at 8 and
            // 12.
            lWave = new CWaveData(dDelta + 45.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 8.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 12.0f, 4));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
