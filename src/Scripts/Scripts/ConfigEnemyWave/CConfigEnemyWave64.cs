/*
 * Builds two EWaveType.None waves in which most entries are PrisonerPro with a third argument of
 * 0, alongside Rat entries with third arguments 1 and 2. CalculateRewardsPerZombie is called at
 * the end.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave64 : CConfigEnemyWave
    {
        public CConfigEnemyWave64() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            // The four PrisonerPro entries are identical, CUnitData(PrisonerPro, 0f, 0, 1), so
            // this wave holds four copies of one entry followed by two Rat entries at 5f.
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 5f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 5f, 2, 1));
            waves.Add(wave);

            // With delta at 0, this wave gets 15. It holds three copies of that PrisonerPro entry
            // and one Rat entry at 0f.
            wave = new CWaveData(delta + 15, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 0f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
