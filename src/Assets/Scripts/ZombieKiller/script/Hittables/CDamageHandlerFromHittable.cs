/*
 * Forwards damage from hittable objects unchanged to an assigned CMainDamageHandler, asserting in
 * Awake that it is set. Direction, force and barrel flag default to zero or false.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CDamageHandlerFromHittable : MonoBehaviour
	{
		[SerializeField]
		private CMainDamageHandler mainDamageHandler;

		private void Awake()
		{
			CAssert.IsAssigned(mainDamageHandler);
		}

		public void ReceiveDamageFromHittableObject(int pDamage, Vector3 normalizedDirectionalVectorHit = default(Vector3), float hitForce = 0f, bool damageFromBarrel = false)
		{
			mainDamageHandler.ReceiveDamageFromHittableObject(pDamage, normalizedDirectionalVectorHit, hitForce, damageFromBarrel);
		}
	}
}
