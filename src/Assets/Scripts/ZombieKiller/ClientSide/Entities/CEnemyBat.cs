/*
 * Bat enemy whose only change from the base behavior is attack type 1, set with 0.5F.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CEnemyBat : CEnemyBase
	{
		[SerializeField]
		private float NAVMESH_WALK_RADIUS;

		protected override void UseAttackType ()
		{
			this.animatorController.SetAnimatorFloat("Attack_type", 1, 0.5F);
		}
	}
}
