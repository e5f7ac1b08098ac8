/*
 * Builds a single EWaveType.None wave that opens with a BossBigRat entry and follows it with six
 * Bat entries, then runs CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave59 : CConfigEnemyWave
    {
        public CConfigEnemyWave59() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // delta starts at 2 here, so the wave's first argument is 2 rather than 0.
            var delta = 2f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.BossBigRat, 0f, 2, 1));
            // The Bat entries step their second argument by 7, from 7f up to 42f.
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 7f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 14f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 21f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 28f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 35f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 42f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
