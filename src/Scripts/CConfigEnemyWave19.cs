/*
 * Builds one wave that opens with a BossDoubleDoctor and follows it with six Surgery enemies, adds
 * the wave to waves and computes per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave19 : CConfigEnemyWave
    {
        public CConfigEnemyWave19()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 4.0f;

            dDelta = 0.0f;
            // dDelta holds 0 when this wave is created, so the wave starts at 0.
            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.BossDoubleDoctor, 0.0f, 3));
            // Surgery units come in pairs 5 apart, at 5 and 10, 20 and 25, and 35 and 40, with
            // values alternating 3 and 2.
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 5.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 10.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 20.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 25.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 35.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 40.0f, 2));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
