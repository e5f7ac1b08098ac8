/*
 * Two-handed gunslinger enemy that fires one pooled bullet per accepted ShootAtPlayer animation
 * event, from a randomly chosen hand, at a jittered point around the player's head. The head
 * position is captured once in InitAction. Whether the player is damaged depends only on how far
 * that jittered aim falls from the captured head.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemySheriff : CEnemyBase
	{
		private const float NAVMESH_WALK_RADIUS = 0.5f;

		[SerializeField]
		[Tooltip("Místo, odkaď vylítne kulka. 2 (levá a pravá ruka)")]
		private List<Transform> bulletSpawnpoints;

		[SerializeField]
		private List<GameObject> pistolMuzzles;

		private Vector3 playerHead;

		private float lastShootAtPlayer;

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

		/// <summary>
		///   <para>Animation event by vystřelil v rámci animace.</para>
		/// </summary>
		public void ShootAtPlayer()
		{
			// Calls closer together than half of attackRate are ignored; for example, with
			// attackRate 2 a second call within 1 s does nothing.
			if (!(Time.time - lastShootAtPlayer < attackRate / 2f))
			{
				lastShootAtPlayer = Time.time;
				Vector3 hitPlayerPosition = GetHitPlayerPosition();
				// The jitter reaches up to missOffset on x and y, so the distance can reach about
				// 0.35. Only aims within hitOffset (0.2) damage the player; otherwise the attack
				// sound plays.
				if (Vector3.Distance(playerHead, hitPlayerPosition) <= hitOffset)
				{
					HitPlayer();
				}
				else
				{
					CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(enemyAttackSound, audioHandle);
				}
				LaunchBullet(hitPlayerPosition);
			}
		}

		private Vector3 GetHitPlayerPosition()
		{
			return playerHead + new Vector3(Random.Range(0f - missOffset, missOffset), Random.Range(0f - missOffset, missOffset), 0f);
		}

		private void LaunchBullet(Vector3 target)
		{
			GameObject gameObject = CSingleton<CZombieKiller>.Instance.poolManager.Projectile.Get<CProjectilePoolId>(CProjectilePoolId.Bullet).gameObject;
			// Random.Range with int arguments excludes the upper bound, so the index is 0 or 1,
			// matching two spawnpoints and two muzzles.
			int handIndex = Random.Range(0, 2);
			Transform spawnpoint = bulletSpawnpoints[handIndex];
			gameObject.transform.position = spawnpoint.position + bulletSpawnOffset * (target - spawnpoint.position).normalized;
			gameObject.transform.rotation = Quaternion.identity;
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, gameObject, 0.6f);
			float distance = Vector3.Distance(spawnpoint.position, target);
			// Trail time scales with shot length; a 10-unit shot with bulletFade 100 leaves a 0.1
			// s trail.
			gameObject.GetComponent<TrailRenderer>().time = distance / (float)bulletFade;
			gameObject.SetActive(true);
			ShowShootEffect(handIndex);
			// The force uses the unnormalised vector to the target, so more distant targets get a
			// proportionally harder push.
			gameObject.GetComponent<Rigidbody>().AddForce((target - gameObject.transform.position) * bulletPushForce);
		}

		private void ShowShootEffect(int pHandIndex)
		{
			pistolMuzzles[pHandIndex].SetActive(true);
			this.Timer(delegate
			{
				pistolMuzzles[pHandIndex].SetActive(false);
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
