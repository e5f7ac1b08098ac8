/*
 * Builds two EWaveType.None waves made only of PrisonerPro entries, three in the first and two in
 * the second, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave62 : CConfigEnemyWave
    {
        public CConfigEnemyWave62() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 3, 1));
            waves.Add(wave);

            // With delta at 0, this second wave gets 11. Both of its entries use 0f as their
            // second argument, with 1 and 2 as their third.
            wave = new CWaveData(delta + 11, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
