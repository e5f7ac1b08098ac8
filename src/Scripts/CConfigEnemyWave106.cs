/*
 * Builds three waves, a staggered line of football players, a spider wave and a scorpion pair,
 * appends them to waves in that order and then computes per-zombie rewards.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave106 : CConfigEnemyWave
    {
        public CConfigEnemyWave106()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            // Offsets rise by 3 while the integer argument rises by 1, giving one football player
            // for each value from 1 to 4, at offsets 0, 3, 6 and 9.
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 1));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 3.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 6.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 9.0f, 4));
            waves.Add(lWave);

            // Starts at 0 + 10 = 10; six spiders come in three pairs at offsets 0, 8 and 12, each
            // pair using values 2 and 3.
            lWave = new CWaveData(dDelta + 10.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 0.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 8.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 8.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 12.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Spider, 12.0f, 3));
            waves.Add(lWave);

            lWave = new CWaveData(dDelta + 22.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.Scorpion, 0.0f, 3));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
