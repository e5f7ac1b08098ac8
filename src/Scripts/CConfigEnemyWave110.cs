/*
 * Fills the inherited waves list with two enemy waves, scorpions and then mole rats, by overriding
 * InitMapEnemyWaves, and calls CalculateRewardsPerZombie once both are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave110 : CConfigEnemyWave
    {
        public CConfigEnemyWave110()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            // The first wave is built with this value, and the second wave adds 18 to it, so
            // changing it shifts both waves.
            float dDelta = 4.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            waves.Add(lWave);

            // With the default of 4, this wave is built with 4 + 18 = 22.
            lWave = new CWaveData(dDelta + 18.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 2.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 2.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 10.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 10.0f, 6));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 14.0f, 7));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 14.0f, 8));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 20.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 22.0f, 6));
            waves.Add(lWave);

            // Called last, once both waves are in the list.
            CalculateRewardsPerZombie();
        }
    }
}
