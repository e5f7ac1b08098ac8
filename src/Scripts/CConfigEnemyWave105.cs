/*
 * Uses the same first two waves as CConfigEnemyWave104, starting from a dDelta of 2, then adds a
 * third wave of three football players; per-zombie rewards are computed once all three are in
 * waves.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave105 : CConfigEnemyWave
    {
        public CConfigEnemyWave105()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 2.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 4.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            waves.Add(lWave);

            // Six mole rats in two groups of three, at float offsets 0 and 10, each group using
            // integer values 5, 6 and 7; the wave starts at 2 + 19 = 21.
            lWave = new CWaveData(dDelta + 19.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 10.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 10.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 10.0f, 7));
            waves.Add(lWave);

            // Starts at 2 + 30 = 32.
            lWave = new CWaveData(dDelta + 30.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 6.0f, 2));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
