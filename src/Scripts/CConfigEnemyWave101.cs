namespace ZombieKiller
{
    public class CConfigEnemyWave101 : CConfigEnemyWave
    {
        public CConfigEnemyWave101()
        {
        }

        protected override void InitMapEnemyWaves()
        {
            float dDelta = 0.0f;

            CWaveData lWave = new CWaveData(dDelta, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 0.0f, 2));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 3));
            lWave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 4.0f, 3));
            waves.Add(lWave);

            // A new CWaveData is made before more units are added, so the first wave keeps its
            // four units; this one starts at 0 + 19 = 19.
            lWave = new CWaveData(dDelta + 19.0f, EWaveType.None);
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 5));
            lWave.AddUnit(new CUnitData(EEnemyType.MoleRat, 0.0f, 6));
            waves.Add(lWave);

            CalculateRewardsPerZombie();
        }
    }
}
