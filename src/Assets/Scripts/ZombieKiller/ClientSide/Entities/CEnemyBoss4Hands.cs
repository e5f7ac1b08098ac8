/*
 * Boss enemy that starts harmless and hands its hits over to a mini-game. On activation it faces
 * the player at once, waits activityStartDelay seconds and sets damage to 0, while InitAction
 * keeps the config damage in originalDamage. Each hit it lands picks one of two movement states at
 * even odds and tries to start a mini-game. Losing the mini-game restores the real damage, and
 * OnAfterMiniGameLose forces a hit past the throttle. Death switches animator layers and freezes
 * the rigidbody, and fading starts only from the animation-end callback, with 5 and 4.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CEnemyBoss4Hands : CEnemyBase
	{

		protected override void UseAttackType ()
		{
			float sideAttack = UnityEngine.Random.Range(-1f, 1f);
			this.animatorController.SetAnimatorFloat("Attack_type", sideAttack < 0 ? -1 : 1);
		}

		protected override void OnAfterActivateAction(){
			this.movementController.TurnToPlayer(0f);
			this.activityStart = Time.time + this.activityStartDelay;
			this.damage = 0;
		}


		protected override void InitAction ()
		{
			this.originalDamage = this.damage;
		}
		[SerializeField]
		private float activityStartDelay = 5f;
		int originalDamage;
		protected override void HitPlayerAction ()
		{
			float shootHand = UnityEngine.Random.Range(0f, 1f);
			this.movementController.ChangeState(shootHand < 0.5f ? false : true, 0.5f);

			CSingleton<CGameController>.Instance.miniGamesManager.TryPlayMiniGame(this);
		}

		public override void OnEndMiniGame (bool pResult)
		{
			if (pResult)
			{
			}
			else
			{
				this.damage = this.originalDamage;
			}
		}

		public override void OnAfterMiniGameLose ()
		{
			this.HitPlayer(true);
		}

		protected override void AfterDeathAction()
		{
			this.animatorController.SetAnimatorLayer(2, 0, 0);
			this.animatorController.SetAnimatorLayer(3, 0, 0);
			this.animatorController.SetAnimatorLayer(4, 0, 0);
			this.animatorController.SetAnimatorLayer(1, 1, 0);

			this.damageHandler.rigidBody.isKinematic = true;
		}

		public override void animation_OnAnimDeathEnd()
		{
			this.CheckIfIsDeadAndStill(1, 5, 4);
		}
	}
}
