/*
 * Builds two EWaveType.None waves, two FootballPlayer entries followed by four Spider entries, and
 * then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave83 : CConfigEnemyWave
    {
        public CConfigEnemyWave83() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 2, 1));
            waves.Add(wave);

            // With delta at 0, the Spider wave gets 12. Its third arguments are 5 and 3 at 0f and
            // 1 and 2 at 2f; the value 5 otherwise appears only on the BossSpider entry in
            // CConfigEnemyWave79.
            wave = new CWaveData(delta + 12, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 5, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
