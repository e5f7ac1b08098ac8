/*
 * Builds a single wave of four scorpions, two pairs at offsets 0 and 10 with integer values 2 and
 * 3, adds it to waves and computes per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave109 : CConfigEnemyWave
    {
        public CConfigEnemyWave109()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 10.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 10.0f, 3));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
