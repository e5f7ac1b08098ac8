/*
 * Defines one EWaveType.None wave that mixes two Prisoner entries and three PrisonerPro entries,
 * then calls CalculateRewardsPerZombie once the wave is in the list.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave61 : CConfigEnemyWave
    {
        public CConfigEnemyWave61() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Prisoner, 3f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8f, 2, 1));
            // These two PrisonerPro entries share the second argument 10f and differ only in the
            // third argument, 2 and 3.
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 10f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 10f, 3, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
