/*
 * Builds two EWaveType.None waves of Spider and Soldier entries, the second also holding a Rat
 * entry, then calls CalculateRewardsPerZombie.
 */
namespace ZombieKiller
{
    public class CConfigEnemyWave74 : CConfigEnemyWave
    {
        public CConfigEnemyWave74() : base()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            var delta = 0f;

            wave = new CWaveData(delta, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 8f, 2, 1));
            waves.Add(wave);

            // With delta at 0, this wave gets 13. Its entries match the whole wave in
            // CConfigEnemyWave73: a Spider at 0f, Soldiers at 6f and 8f, and a Rat at 6f.
            wave = new CWaveData(delta + 13, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0f, 3, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 6f, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Soldier, 8f, 2, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Rat, 6f, 1, 1));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }
    }
}
