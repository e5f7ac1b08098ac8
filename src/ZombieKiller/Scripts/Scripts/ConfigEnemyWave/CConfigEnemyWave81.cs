/*
 * Builds two identical EWaveType.None waves of eight PrisonerPro entries each, every one with
 * third argument 0 and fourth argument 1, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave81 : CConfigEnemyWave
    {
        public CConfigEnemyWave81() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            // Entries come in pairs that share a second argument, at 0f, 2f, 4f and 6f, so each
            // wave holds two identical CUnitData values per step.
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 4f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 4f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 6f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 6f, 0, 1));
            waves.Add(wave);

            // With delta at 0, the second wave gets 10. It repeats the first wave entry for entry,
            // so edits have to be made in both to keep them equal.
            wave = new CWaveData(delta + 10, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 0f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 4f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 4f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 6f, 0, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 6f, 0, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
