/*
 * Builds two waves of four scorpions each, appends both to waves and computes per-zombie rewards
 * after both are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave116 : CConfigEnemyWave
    {
        public CConfigEnemyWave116()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Pairs at offsets 0 and 4, with integer values 2 and 3.
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 3));
            waves.Add(lWave);

            // Starts at 0 + 15 = 15; same offsets as the first wave, but with values 1 and 4.
            lWave = new CWaveData(dDelta + 15.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 4));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
