/*
 * Builds four waves that alternate football players, mole rats and scorpions, appends them to
 * waves in order and computes per-zombie rewards once all four are in.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave115 : CConfigEnemyWave
    {
        public CConfigEnemyWave115()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Five single football players at offsets 0, 3, 6, 15 and 21, with integer values 1,
            // 2, 3, 2 and 4.
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 3.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 6.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 15.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 21.0f, 4));
            waves.Add(lWave);

            // Starts at 0 + 10 = 10; mole-rat pairs at offsets 0 and 4, with values counting down
            // 8, 7, 6, 5.
            lWave = new CWaveData(dDelta + 10.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            waves.Add(lWave);

            // Starts at 0 + 22 = 22.
            lWave = new CWaveData(dDelta + 22.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            waves.Add(lWave);

            // Starts at 0 + 30 = 30 and reuses exactly the units of the mole-rat wave at 10.
            lWave = new CWaveData(dDelta + 30.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
