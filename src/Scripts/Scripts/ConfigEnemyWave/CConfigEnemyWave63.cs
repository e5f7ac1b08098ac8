/*
 * Builds three EWaveType.None waves: PrisonerPro and Rat entries first, a lone Rat entry next, and
 * two Bat entries last. CalculateRewardsPerZombie is called after all three are added.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave63 : CConfigEnemyWave
    {
        public CConfigEnemyWave63() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            // Unlike the Rat entries below, these two PrisonerPro entries pass 2 as their fourth
            // argument.
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 2, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 2f, 4, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 3f, 3, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 10, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 4f, 1, 1));
            waves.Add(wave);

            // This wave reuses delta + 10, the same value as the wave before it, and its two Bat
            // entries both carry 12f as their second argument.
            wave = new CWaveData(delta + 10, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 12f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Bat, 12f, 4, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
