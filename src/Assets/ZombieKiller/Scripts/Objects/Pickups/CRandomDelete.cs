/*
 * Awake deactivates this GameObject with chanceToDelete percent odds; Random.Range(0, 100) yields
 * 0–99, so 0 never hides it and 100 always does.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CRandomDelete : CExtendedMonoBehaviour
	{
		[Tooltip("Procentuální šance na smazání GO.")]
		[Range(0, 100)]
		[SerializeField]
		private int chanceToDelete;

		//              Unity methods
		private void Awake()
		{
			if(Random.Range(0, 100) < chanceToDelete)
				gameObject.SetActive(false);
		}
	}
}
