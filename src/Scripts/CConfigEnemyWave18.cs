/*
 * Builds one wave of nine Surgery enemies in three repeated groups, adds it to waves and computes
 * per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave18 : CConfigEnemyWave
    {
        public CConfigEnemyWave18()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Each group is a pair with values 3 and 2, plus a unit with value 1 at an offset 3
            // higher; the groups start at offsets 0, 4 and 8, so the single units fall at 3, 7 and
            // 11.
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 3.0f, 1));

            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 4.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 4.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 7.0f, 1));

            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 8.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 8.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Surgery, 11.0f, 1));

            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
