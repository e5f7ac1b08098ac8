/*
 * Rat boss that always picks attack type 1; when its hit lands, it asks the mini-game manager to
 * start a mini-game for this enemy.
 */
namespace ZombieKiller
{
    using SolvoTix;

    public class CEnemyBossBigRat : CEnemyBase
    {
        protected override void UseAttackType()
        {
            this.animatorController.SetAnimatorFloat("Attack_type", 1f, 0.5f);
        }

        /// <summary>
        /// Start minigame.
        /// </summary>
        protected override void HitPlayerAction()
        {
            CSingleton<CGameController>.Instance.miniGamesManager.TryPlayMiniGame(this);
        }
    }
}
