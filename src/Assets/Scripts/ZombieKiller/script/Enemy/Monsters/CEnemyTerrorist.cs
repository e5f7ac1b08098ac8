/*
 * Suicide-bomber enemy. On nearing attack range it runs a one-time IsEnemyInMyWay check. If that
 * check is true, it retargets the player with attack range 3 and attack type -1; if not, it blends
 * in the attack layer with type 1. Preparing an attack tweens it to one unit short of the player.
 * Hitting the player damages all its body parts at 100 and spawns the explosion.
 */
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyTerrorist : CEnemyBase
	{
		[SerializeField]
		[Tooltip("Povinné. Výbuch při útoku.")]
		private GameObject explosion;

		[SerializeField]
		[Tooltip("Síla výbuchu.")]
		private float explosionPower = 80f;

		[Tooltip("Síla výbuchu.")]
		[SerializeField]
		private float explosionRadius = 10f;

		protected override void UseAttackType()
		{
		}

		protected override void PrepareForAttackAction()
		{
			base.PrepareForAttackAction();
			Vector3 vector = movementController.playerTransform.position - base.transform.position;
			LeanTween.move(base.gameObject, base.transform.position + vector.normalized * (vector.magnitude - 1f), 1f);
		}

		protected override void CloseToAttackRangeAction()
		{
			if (closeToAttackRangeActionDone)
			{
				return;
			}
			closeToAttackRangeActionDone = true;
			if (movementController.IsEnemyInMyWay())
			{
				attackRange = 3f;
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, -1f, 0.5f);
				movementController.ChangeTarget(movementController.playerTransform, null, 5f);
			}
			else
			{
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
				animatorController.SetAnimatorLayer(EAnimationLayers.Attack, 0f, prepareAttackDuration);
			}
		}

		protected override void HitPlayerAction()
		{
			CommitSuicide();
		}

		protected override void InitAction()
		{
			SolvoTix.CAssert.IsAssigned(explosion);
		}

		private void CommitSuicide()
		{
			animatorController.canAnimate = false;
			damageHandler.DamageAllBodyParts(100, true, 0f, default(Vector3));
			Explode();
		}

		private void Explode()
		{
			// The explosion is spawned at the pelvis, and that position is the centre for both the
			// overlap query and the force falloff.
			GameObject explosionInstance = Object.Instantiate(explosion, pelvis.transform.position, Quaternion.identity);
			Vector3 position = explosionInstance.transform.position;
			Collider[] colliders = Physics.OverlapSphere(position, explosionRadius);
			foreach (Collider collider in colliders)
			{
				CPartialDamageHandler component = collider.GetComponent<CPartialDamageHandler>();
				if (!(component == null))
				{
					Vector3 vector = component.transform.position - position;
					// Force falls off linearly with distance: with radius 10 and power 80, a part
					// 4 units away gets (10 - 4) * 80 = 480. The direction passed is negated,
					// pointing from the part toward the centre.
					float pHitForce = (explosionRadius - Mathf.Abs(vector.magnitude)) * explosionPower;
					component.RecievePartialDamage(0, -vector.normalized, pHitForce, false, true, 1);
				}
			}
		}
	}
}
