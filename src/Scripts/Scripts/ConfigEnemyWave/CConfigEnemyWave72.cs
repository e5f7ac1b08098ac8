/*
 * Builds three EWaveType.None waves of PrisonerPro entries, then calls CalculateRewardsPerZombie.
 * The first two waves also hold a Spider entry whose third argument is 3.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave72 : CConfigEnemyWave
    {
        public CConfigEnemyWave72() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // delta is 4 here, so the offsets 0, 15 and 28 give the waves 4, 19 and 32.
            var delta = 4f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 5f, 3, 1));
            waves.Add(wave);

            wave = new CWaveData(delta + 15, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 6f, 3, 1));
            waves.Add(wave);

            // This last wave repeats the PrisonerPro pair of the second wave but has no Spider
            // entry.
            wave = new CWaveData(delta + 28, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 2, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
