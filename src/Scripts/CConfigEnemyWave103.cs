/*
 * Builds three waves that alternate mole rats and football players, with the last one mixing both
 * types, appends them to waves in order and then computes per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave103 : CConfigEnemyWave
    {
        public CConfigEnemyWave103()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            // The first wave does not start at dDelta itself but at 0 + 2 = 2.
            CWaveData lWave = new CWaveData(dDelta + 2.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 5.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 5.0f, 6));
            waves.Add(lWave);

            lWave = new CWaveData(dDelta + 16.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 3));
            waves.Add(lWave);

            // Mixed wave at 0 + 30 = 30: two football players at float offsets 0 and 3, then two
            // mole rats together at offset 8.
            lWave = new CWaveData(dDelta + 30.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 3.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 6));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
