/*
 * Builds two EWaveType.None waves, each with two PrisonerPro entries and one Spider entry whose
 * third argument is 3, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave68 : CConfigEnemyWave
    {
        public CConfigEnemyWave68() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 5f, 3, 1));
            waves.Add(wave);

            // With delta at 0, this wave gets 12. Compared with the first wave, its PrisonerPro
            // entries move from 0f to 2f and its Spider entry moves from 5f to 6f.
            wave = new CWaveData(delta + 12, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 6f, 3, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
