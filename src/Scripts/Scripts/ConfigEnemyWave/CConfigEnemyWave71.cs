/*
 * Defines a single EWaveType.None wave that interleaves PrisonerPro and Spider entries, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave71 : CConfigEnemyWave
    {
        public CConfigEnemyWave71() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 4f, 3, 1));
            // The entries are not sorted by second argument. Three PrisonerPro entries at 0f, 2f
            // and 4f with third argument 3 are followed by two Spider entries at 0f and 8f, and
            // then by PrisonerPro entries at 6f, 8f and 10f with third argument 1.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 10f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
