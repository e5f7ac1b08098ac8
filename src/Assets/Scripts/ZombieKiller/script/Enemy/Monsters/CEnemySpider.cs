/*
 * Spider enemy that, after death, disables its nav mesh agent, makes its rigidbody kinematic and
 * calls CheckIfIsDeadAndStill(5, 0, 0).
 */
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemySpider : CEnemyBase
	{
		protected override void UseAttackType()
		{
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
		}

		protected override void AfterDeathAction()
		{
			movementController.navMeshAgent.enabled = false;
			damageHandler.rigidBody.isKinematic = true;
			CheckIfIsDeadAndStill(5, 0f, 0f);
		}
	}
}
