/*
 * Clown enemy whose attack range depends on posture. While not standing it keeps closeAttackRange.
 * Once standing, a one-time check runs: if IsEnemyInMyWay reports true it switches back to
 * closeAttackRange and calls ChangeState(false); otherwise it uses standartAttackRange and blends
 * in the attack layer. While standing, preparing an attack tweens it toward the player and, one
 * second later, back again.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyClown : CEnemyBase
	{
		protected override void CloseToAttackRangeAction()
		{
			if (!isStanding)
			{
				attackRange = closeAttackRange;
				return;
			}
			if (closeToAttackRangeActionDone)
			{
				return;
			}
			closeToAttackRangeActionDone = true;
			attackRange = standartAttackRange;
			if (movementController.IsEnemyInMyWay())
			{
				attackRange = closeAttackRange;
				movementController.ChangeState(false);
				return;
			}
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
			animatorController.SetAnimatorLayer(EAnimationLayers.Attack, 0f, prepareAttackDuration);
		}

		protected override void PrepareForAttackAction()
		{
			base.PrepareForAttackAction();
			if (isStanding)
			{
				Vector3 direction = movementController.playerTransform.position - base.transform.position;
				direction.y = 0f;
				// Example: with the player 6 units away on the flat plane, it moves 3.5 units
				// toward them, and MoveBack later retreats 5 units from wherever it stands.
				LeanTween.move(base.gameObject, base.transform.position + direction.normalized * (direction.magnitude - 2.5f), 1f);
				this.Timer(delegate
				{
					MoveBack(direction);
				}, 1f);
			}
		}

		private void MoveBack(Vector3 pDirection)
		{
			LeanTween.move(base.gameObject, base.transform.position - pDirection.normalized * (pDirection.magnitude - 1f), 1f);
			movementController.ChangeState(false, 0.5f);
			attackRange = closeAttackRange;
		}

		protected override void HitAction()
		{
			movementController.ChangeState(true, 0.5f);
		}

		protected override void OnAfterActivateAction()
		{
			// activityStart minus Time.time is the wait until activity begins, and the extra 0.1 s
			// runs the call just after that moment.
			float delay = activityStart - Time.time;
			this.Timer(delegate
			{
				movementController.ChangeState(false, 0.5f);
			}, delay + 0.1f);
		}
	}
}
