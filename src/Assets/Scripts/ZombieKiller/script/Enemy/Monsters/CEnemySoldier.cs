/*
 * Soldier enemy that fires bursts. Each accepted ShootAtPlayer animation event schedules the
 * configured number of shots 0.1 s apart, all aimed near one jittered point around the player's
 * head captured in InitAction. Each shot rolls hitChance on its own to decide whether the player
 * takes damage, so damage does not depend on where the bullet visually flies.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemySoldier : CEnemyBase
	{
		private const float NAVMESH_WALK_RADIUS = 0.5f;

		[SerializeField]
		[Tooltip("Místo, odkaď vylítne kulka.")]
		private Transform bulletSpawnpoint;

		[SerializeField]
		private GameObject pistolMuzzle;

		private Vector3 playerHead;

		private float lastShootAtPlayer;

		[SerializeField]
		[Tooltip("Rychlost kulky.")]
		private int bulletPushForce = 200;

		[SerializeField]
		[Tooltip("Jak rychle zmizí stopa po kulce. Větší = rychleji.")]
		private int bulletFade = 100;

		[SerializeField]
		[Tooltip("Jak daleko od hlavně se kulka vykreslí. Při střílení moc trhne pistolí, nevypadá dobře, když se kulka spawnne na pozici, kde už hlaveň není.")]
		private float bulletSpawnOffset = 0.3f;

		[SerializeField]
		private float hitOffset = 0.2f;

		[SerializeField]
		private float missOffset = 0.25f;

		[SerializeField]
		[Tooltip("Šance, se kterou jedna kulka trefí hráče.")]
		private float hitChance = 0.2f;

		[SerializeField]
		[Tooltip("Počet kulek, které vyšle v jedné dávce.")]
		private int bullets = 5;

		/// <summary>
		///   <para>Animation event by vystřelil v rámci animace.</para>
		/// </summary>
		public void ShootAtPlayer()
		{
			// A call within half of attackRate after the last accepted one is dropped, so a
			// repeated animation event cannot start overlapping bursts.
			if (!(Time.time - lastShootAtPlayer < attackRate / 2f))
			{
				animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
				lastShootAtPlayer = Time.time;
				Vector3 hitPlayerPosition = GetHitPlayerPosition();
				// With bullets = 5 the delays are 0, 0.1, 0.2, 0.3 and 0.4 s. hitPlayerPosition is
				// a fresh local on each call, so every shot in one burst shares a single aim
				// point.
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
			// The same random amount from -0.1 to 0.1 is added to x, y and z, so the spread runs
			// along one diagonal.
			LaunchBullet(hitPlayerPosition + Random.Range(-0.1f, 0.1f) * Vector3.one);
			float roll = Random.Range(0f, 1f);
			// With hitChance 0.2, roughly one bullet in five damages the player; a miss plays the
			// attack sound instead.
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
			gameObject.transform.position = bulletSpawnpoint.position + bulletSpawnOffset * (target - bulletSpawnpoint.position).normalized;
			gameObject.transform.rotation = Quaternion.identity;
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, gameObject, 0.6f);
			float distance = Vector3.Distance(bulletSpawnpoint.position, target);
			gameObject.GetComponent<TrailRenderer>().time = distance / (float)bulletFade;
			gameObject.SetActive(true);
			ShowShootEffect();
			gameObject.GetComponent<Rigidbody>().AddForce((target - gameObject.transform.position) * bulletPushForce);
		}

		/// <summary>
		/// Each bullet lights the muzzle and schedules it off 0.1 s later, and burst shots are 0.1
		/// s apart, so flashes run back to back.
		/// </summary>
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
		}
	}
}
