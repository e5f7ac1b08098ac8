/*
 * Defines a single EWaveType.None wave of two Spider entries, both with a second argument of 0f
 * and third arguments 1 and 2, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave65 : CConfigEnemyWave
    {
        public CConfigEnemyWave65() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
