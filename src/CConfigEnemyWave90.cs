using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Hands all wave building to the inherited GenerateBonusRoundEnemy with FootballPlayer, then
    /// calls CalculateRewardsPerZombie.
    /// </summary>
    public class CConfigEnemyWave90 : CConfigEnemyWave
    {

        protected override void InitMapEnemyWaves()
        {
            GenerateBonusRoundEnemy(EEnemyType.FootballPlayer);

            this.CalculateRewardsPerZombie();
        }

    }
}
