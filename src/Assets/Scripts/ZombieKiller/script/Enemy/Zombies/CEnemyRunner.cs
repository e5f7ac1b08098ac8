/*
 * Runner zombie that alternates attacks. When hitLayerLY weight is under 0.5, it raises that layer
 * and uses type 1; otherwise it uses type -1.
 */
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyRunner : CEnemyBase
	{
		protected override void UseAttackType()
		{
			if (animatorController.GetAnimatorLayerWeight(EAnimationLayers.hitLayerLY) < 0.5f)
			{
				animatorController.SetAnimatorLayer(EAnimationLayers.hitLayerLY, 1f, 0.3f);
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0f);
			}
			else
			{
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, -1f, 0f);
			}
		}

		protected override void InitAction()
		{
		}
	}
}
