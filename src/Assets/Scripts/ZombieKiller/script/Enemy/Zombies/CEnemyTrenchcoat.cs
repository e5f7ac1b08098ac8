/*
 * Gunman enemy that walks to an assigned walk point, holds it and shoots bursts at the player.
 * OnAfterStartMovement records the walk point, or falls back to targeting the player when there is
 * none. HasReachedMovepointAction stops, turns to the player and starts AttackCycle once. Every
 * attackRate seconds, AttackCycle either walks back when the enemy is beyond walkpointOffset or
 * schedules an attack. The animation event animation_ShootAtPlayer fires bullets 0.1 s apart, each
 * rolling hitChance for damage. InitAction turns off autoAttack and sizes walkpointOffset from the
 * navmesh radius.
 */
using System.Collections;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CEnemyTrenchcoat : CEnemyBase
	{
		[Tooltip("Místo, odkaď vylítne kulka.")]
		[SerializeField]
		private Transform bulletSpawnpoint;

		[SerializeField]
		private GameObject pistolMuzzle;

		private Vector3 playerHead;

		private float lastShootAtPlayer;

		/// <summary>
		/// The walk point captured at movement start; AttackCycle uses it as the spot to hold and
		/// return to.
		/// </summary>
		private CWalkPoint assignedWalkPoint;

		/// <summary>
		/// Prevents a second AttackCycle coroutine from starting each time a move point is reached;
		/// cleared on activation.
		/// </summary>
		private bool hasStartedAttackCycle;

		/// <summary>
		/// Replaced in InitAction by the navmesh radius plus 0.2, and also used as the attack range
		/// while walking back to the point.
		/// </summary>
		private float walkpointOffset = 0.5f;

		[SerializeField]
		[Tooltip("Rychlost kulky.")]
		private int bulletPushForce = 200;

		[Tooltip("Jak rychle zmizí stopa po kulce. Větší = rychleji.")]
		[SerializeField]
		private int bulletFade = 100;

		[Tooltip("Jak daleko od hlavně se kulka vykreslí. Při střílení moc trhne pistolí, nevypadá dobře, když se kulka spawnne na pozici, kde už hlaveň není.")]
		[SerializeField]
		private float bulletSpawnOffset = 0.3f;

		[SerializeField]
		private float hitOffset = 0.2f;

		[SerializeField]
		private float missOffset = 0.25f;

		[Tooltip("Šance, se kterou jedna kulka trefí hráče.")]
		[SerializeField]
		private float hitChance = 0.2f;

		[SerializeField]
		[Tooltip("Počet kulek, které vyšle v jedné dávce.")]
		private int bullets = 5;

		/// <summary>
		/// Cleared when no walk point exists at movement start; HasReachedMovepointAction then logs
		/// this but carries on as usual.
		/// </summary>
		private bool isValid = true;

		public override void OnAfterStartMovement()
		{
			if (movementController.currentWalkPoint == null)
			{
				Debug.LogError(base.name + " doesnt have assigned walkPoint!");
				// Without a walk point it targets the player with offset 5 instead.
				movementController.ChangeTarget(CSingleton<CGameController>.Instance.playerController.transform, null, 5f);
				isValid = false;
			}
			else
			{
				assignedWalkPoint = movementController.currentWalkPoint;
				movementController.ChangeTarget(movementController.currentWalkPoint.transform, movementController.currentWalkPoint, walkpointOffset);
			}
		}

		public override void HasReachedMovepointAction()
		{
			if (!isValid)
			{
				Debug.Log(base.name + " this enemy is not valid!");
			}
			movementController.SetMove(0f, 0.5f);
			movementController.ChangeState(false);
			movementController.TurnToPlayer(1f);
			// The coroutine loops while isAlive, so one start per activation is enough.
			if (!hasStartedAttackCycle)
			{
				StartCoroutine(AttackCycle());
			}
		}

		protected override void OnAfterActivateAction()
		{
			// Clearing the flag lets a new AttackCycle start once the enemy reaches its point
			// again after activation.
			attackRange = walkpointOffset;
			hasStartedAttackCycle = false;
		}

		private IEnumerator AttackCycle()
		{
			hasStartedAttackCycle = true;
			while (isAlive)
			{
				float distance = Vector3.Distance(base.transform.position, assignedWalkPoint.transform.position);
				// If the enemy has drifted more than walkpointOffset from its point, it walks back
				// instead of attacking and rechecks after attackRate seconds.
				if (distance > walkpointOffset)
				{
					attackRange = walkpointOffset;
					movementController.ChangeState();
					movementController.ChangeTarget(assignedWalkPoint.transform, assignedWalkPoint, walkpointOffset);
					yield return new WaitForSeconds(attackRate);
					continue;
				}
				movementController.ChangeState(false);
				this.Timer(delegate
				{
					movementController.ChangeState();
				}, 2f);
				// Attack range becomes the current player distance plus 1 (8 units gives 9) before
				// Attack(false) runs 2.5 s later. The argument-less ChangeState is scheduled half
				// a second before that.
				attackRange = movementController.GetDistanceToPlayer() + 1f;
				this.Timer(delegate
				{
					Attack(false);
				}, 2.5f);
				yield return new WaitForSeconds(attackRate);
			}
		}

		/// <summary>
		///   <para>Animation event by vystřelil v rámci animace.</para>
		/// </summary>
		public void animation_ShootAtPlayer()
		{
			// Events arriving within half of attackRate after the last accepted one are ignored.
			if (!(Time.time - lastShootAtPlayer < attackRate / 2f))
			{
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
				lastShootAtPlayer = Time.time;
				Vector3 hitPlayerPosition = GetHitPlayerPosition();
				// With bullets = 5 the shots go out at 0, 0.1, 0.2, 0.3 and 0.4 s, all sharing the
				// one aim point computed above.
				for (int i = 0; i < bullets; i++)
				{
					this.Timer(delegate
					{
						ShootOneBullet(hitPlayerPosition);
					}, (float)i / 10f);
				}
			}
		}

		private void ShootOneBullet(Vector3 hitPlayerPosition)
		{
			// One random value from -0.1 to 0.1 is added to all three axes, shifting the aim along
			// a diagonal.
			LaunchBullet(hitPlayerPosition + Random.Range(-0.1f, 0.1f) * Vector3.one);
			float roll = Random.Range(0f, 1f);
			// Damage comes from this roll alone, so with hitChance 0.2 about one bullet in five
			// hurts the player.
			if (roll < hitChance)
			{
				HitPlayer(true);
			}
			else
			{
				CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(enemyAttackSound, audioHandle);
			}
		}

		private Vector3 GetHitPlayerPosition()
		{
			return playerHead + new Vector3(Random.Range(0f - missOffset, missOffset), Random.Range(0f - missOffset, missOffset), 0f);
		}

		private void LaunchBullet(Vector3 target)
		{
			GameObject gameObject = CSingleton<CZombieKiller>.Instance.poolManager.Projectile.Get<CProjectilePoolId>(CProjectilePoolId.Bullet).gameObject;
			// The bullet starts bulletSpawnOffset units from the spawnpoint along the line to the
			// target.
			gameObject.transform.position = bulletSpawnpoint.position + bulletSpawnOffset * (target - bulletSpawnpoint.position).normalized;
			gameObject.transform.rotation = Quaternion.identity;
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, gameObject, 0.6f);
			float distance = Vector3.Distance(bulletSpawnpoint.position, target);
			// Trail time grows with shot length; 10 units at bulletFade 100 gives a 0.1 s trail.
			gameObject.GetComponent<TrailRenderer>().time = distance / (float)bulletFade;
			gameObject.SetActive(true);
			ShowShootEffect();
			gameObject.GetComponent<Rigidbody>().AddForce((target - gameObject.transform.position) * bulletPushForce);
		}

		private void ShowShootEffect()
		{
			pistolMuzzle.SetActive(true);
			this.Timer(delegate
			{
				pistolMuzzle.SetActive(false);
			}, 0.1f);
		}

		protected override void UseAttackType()
		{
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
		}

		protected override void InitAction()
		{
			playerHead = CSingleton<CGameController>.Instance.playerController.head.position;
			autoAttack = false;
			// For example, a navmesh radius of 0.5 gives a hold radius of 0.7.
			walkpointOffset = movementController.navmeshRadius + 0.2f;
			reachMovePointExactly = true;
		}
	}
}
