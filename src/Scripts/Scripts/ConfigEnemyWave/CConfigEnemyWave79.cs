/*
 * Builds two waves from literal first arguments 0f and 10f instead of a delta, then calls
 * CalculateRewardsPerZombie. The first wave is EWaveType.Trigger with four Spider entries, and the
 * second is EWaveType.Sleeper, led by a BossSpider entry.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave79 : CConfigEnemyWave
    {
        public CConfigEnemyWave79() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;

            wave = new CWaveData(0f, EWaveType.Trigger);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 4, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 4f, 4, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8f, 4, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12f, 4, 1));
            waves.Add(wave);

            wave = new CWaveData(10f, EWaveType.Sleeper);
            // The BossSpider entry uses third argument 5, and the Spider entries after it sit 15
            // apart, at 15f and 30f.
            wave.AddUnit(new CUnitData(EEnemyType.BossSpider, 0f, 5, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 15f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 30f, 3, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
