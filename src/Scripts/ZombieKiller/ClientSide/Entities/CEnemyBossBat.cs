/*
 * Boss bat that always uses attack type 1 and, after each hit it lands, asks the mini-game manager
 * to try starting a mini-game.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CEnemyBossBat : CEnemyBase
	{
        protected override void UseAttackType()
        {
            this.animatorController.SetAnimatorFloat("Attack_type", 1, 0.5F);
        }

		protected override void HitPlayerAction()
		{
			CSingleton<CGameController>.Instance.miniGamesManager.TryPlayMiniGame(this);
		}
	}
}
