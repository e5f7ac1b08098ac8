/*
 * Builds three waves of two scorpions, four mole rats and eight football players, appends them to
 * waves in that order and computes per-zombie rewards once all are in. The third wave repeats the
 * football-player layout of the first wave in CConfigEnemyWave107, moved to start at 30.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave108 : CConfigEnemyWave
    {
        public CConfigEnemyWave108()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            waves.Add(lWave);

            // Starts at 0 + 16 = 16; the mole rats come in two pairs at offsets 0 and 4, with
            // integer values 3 to 6.
            lWave = new CWaveData(dDelta + 16.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 6));
            waves.Add(lWave);

            // Starts at 0 + 30 = 30.
            lWave = new CWaveData(dDelta + 30.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 10.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 14.0f, 4));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
