/*
 * Builds three waves of scorpions only, appends them to waves in order and computes per-zombie
 * rewards once all three are in.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave117 : CConfigEnemyWave
    {
        public CConfigEnemyWave117()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            // Starts at 0; two pairs at offsets 0 and 4, with values 2 and 3.
            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 3));
            waves.Add(lWave);

            // Starts at 0 + 15 = 15; a pair at offset 0 with values 1 and 4, then single units at
            // 8 and 10.
            lWave = new CWaveData(dDelta + 15.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 8.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 10.0f, 4));
            waves.Add(lWave);

            // Starts at 0 + 35 = 35; three scorpions, a pair at offset 0 and one more with value 2
            // at offset 4.
            lWave = new CWaveData(dDelta + 35.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
