/*
 * Dog enemy that sets the Attack_type animator float to 1 on every attack and does nothing on
 * init.
 */
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyDog : CEnemyBase
	{
		[SerializeField]
		private float NAVMESH_WALK_RADIUS;

		private const int LASTHIT_PUSH_CONST = 4;

		protected override void UseAttackType()
		{
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
		}

		protected override void InitAction()
		{
		}
	}
}
