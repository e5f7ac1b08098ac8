/*
 * Builds two waves, eight football players and then four mole rats, appends them to waves and
 * computes per-zombie rewards after both are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave107 : CConfigEnemyWave
    {
        public CConfigEnemyWave107()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Four pairs at offsets 0, 4, 10 and 14 alternate their integer values between 2,3 and
            // 1,4, so each value from 1 to 4 appears twice.
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14.0f, 4));
            waves.Add(lWave);

            // Starts at 0 + 22 = 22, with two mole-rat pairs at offsets 0 and 4.
            lWave = new CWaveData(dDelta + 22.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 8));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
