/*
 * Deactivates its own GameObject from Awake, the first time it becomes active.
 */
using UnityEngine;
using SolvoTix;
using UnityEngine.UI;


namespace ZombieKiller
{
	public class CReleaseCheckComponent: CExtendedMonoBehaviour
	{
		private void Awake()
		{
			gameObject.SetActive(false);
		}
	}
}
