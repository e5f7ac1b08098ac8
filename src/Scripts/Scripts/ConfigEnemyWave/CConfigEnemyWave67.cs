/*
 * Builds three EWaveType.None waves: a Spider, Prisoner and PrisonerPro opener, a Prisoner and
 * PrisonerPro follow-up, and four Bat entries at the end. CalculateRewardsPerZombie is called
 * last.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave67 : CConfigEnemyWave
    {
        public CConfigEnemyWave67() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 1f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 0, 1));
            waves.Add(wave);

            // With delta at 0, the three waves get 0, 10 and 20.
            wave = new CWaveData(delta + 10, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 3, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 20, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 2, 1));
            // After two Bat entries at 0f with third arguments 1 and 2, the last two switch to a
            // third argument of 0 and second arguments 2f and 3f.
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 2f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 3f, 0, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
