/*
 * Builds a wave of six PrisonerPro entries followed by a wave holding a single FootballPlayer
 * entry, both EWaveType.None, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave82 : CConfigEnemyWave
    {
        public CConfigEnemyWave82() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            // Third arguments 1, 2 and 3 appear once at 0f and again at 1f.
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1f, 3, 1));
            waves.Add(wave);

            // With delta at 0, this wave gets 5.
            wave = new CWaveData(delta + 5, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
