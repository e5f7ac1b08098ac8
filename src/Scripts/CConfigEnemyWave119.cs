/*
 * Builds four scorpion waves, two of which end with a mole-rat pair, appends them to waves in
 * order and computes per-zombie rewards once all four are in.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave119 : CConfigEnemyWave
    {
        public CConfigEnemyWave119()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            // Starts at 0; three scorpions at offsets 0 and 4, then mole rats with values 5 and 6
            // at offset 8.
            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 6));
            waves.Add(lWave);

            // Starts at 0 + 15 = 15; two scorpions, value 1 at offset 0 and value 4 at offset 4.
            lWave = new CWaveData(dDelta + 15.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 4));
            waves.Add(lWave);

            // Starts at 0 + 36 = 36; like the first wave, except that its scorpion at offset 4
            // uses value 3.
            lWave = new CWaveData(dDelta + 36.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 8.0f, 6));
            waves.Add(lWave);

            // Starts at 0 + 51 = 51; three scorpions using values 1 and 4.
            lWave = new CWaveData(dDelta + 51.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 4));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 4.0f, 4));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
