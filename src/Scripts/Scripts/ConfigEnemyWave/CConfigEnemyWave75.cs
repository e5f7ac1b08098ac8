/*
 * Builds two identical EWaveType.None waves of five Rat entries each, then calls
 * CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave75 : CConfigEnemyWave
    {
        public CConfigEnemyWave75() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            // Each wave steps its second argument by 2 from 0f to 8f, with third arguments 3, 3,
            // 3, 1 and 4.
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 4f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 8f, 4, 1));
            waves.Add(wave);

            // With delta at 0, the second wave gets 12. The two waves are otherwise the same, so a
            // change to one has to be copied to the other to keep them alike.
            wave = new CWaveData(delta + 12, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 4f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 8f, 4, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
