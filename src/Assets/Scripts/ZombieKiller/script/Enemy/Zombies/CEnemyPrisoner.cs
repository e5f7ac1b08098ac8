/*
 * Prisoner zombie choosing attack type 1 or -1 at random, each about half the time.
 */
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyPrisoner : CEnemyBase
	{
		protected override void UseAttackType()
		{
			float value = Random.Range(-1f, 1f);
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, (!(value < 0f)) ? 1 : (-1), 0f);
		}
	}
}
