/*
 * Builds two mole-rat waves from a dDelta of 4, each with eight units, appends both to waves and
 * computes per-zombie rewards after both are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave111 : CConfigEnemyWave
    {
        public CConfigEnemyWave111()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            // The first wave starts at 4 and the second at 4 + 25 = 29.
            float dDelta = 4.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Four units at offset 0 with values 5 to 8, a pair at 4, then single units at 8 and
            // 16.
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 16.0f, 5));
            waves.Add(lWave);

            lWave = new CWaveData(dDelta + 25.0f, EWaveType.None);
            // Same layout as the first wave, except that the unit at offset 8 uses value 7 instead
            // of 8.
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 16.0f, 5));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
