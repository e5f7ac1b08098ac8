/*
 * Builds two EWaveType.None waves of eight Bat entries each, covering third arguments 1 to 4, then
 * calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave69 : CConfigEnemyWave
    {
        public CConfigEnemyWave69() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 0f, 4, 1));
            // The second arguments in this wave are not in ascending order: the entries at 3f are
            // listed before the entries at 2f, so list order and second-argument order differ.
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 3f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 3f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 2f, 4, 1));
            waves.Add(wave);

            // This wave is built with delta alone, the same first argument as the wave above, so
            // both waves get 0. Its own entries run from 8f to 16f instead.
            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 8f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 8f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 8f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 8f, 4, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 12f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 12f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 16f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 16f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
