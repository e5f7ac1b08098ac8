using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
	/// Bod, kde se enemák spawne.
	/// </summary>
	public class CSpawnPoint : CExtendedMonoBehaviour
	{
		private const float SPAWNPOINT_RANGE = 1.0f;

		[Tooltip("Při random výběru spawnpointu bude tento sp vyřazen z výběru.")]
		[SerializeField]
		public bool removeFromRandomSelection;

		[Tooltip("Bod, kterým musí enemák spawnnutý na tomto spawnpointu projít. Vybere se náhodně jeden.")]
		[SerializeField]
		public List <CWalkPoint> assignedWalkPoints = new List<CWalkPoint>();

		/// <summary>
		/// Vrátí pozici pro spawn enemáka.
		/// </summary>
		public Vector3 GetSpawnPosition(bool pExact = false)
		{
			float posY = 0.0f; // debug
			// Without pExact, X and Z each move by a random value in [-1, 1] and Y stays the same.
			// Example: a point at (5,0,5) yields somewhere from (4,0,4) to (6,0,6).
			return this.transform.position + (pExact ? Vector3.zero : new Vector3(Random.Range(-SPAWNPOINT_RANGE, SPAWNPOINT_RANGE), posY, Random.Range(-SPAWNPOINT_RANGE, SPAWNPOINT_RANGE)));
		}

		/// <summary>
		/// Vrátí náhodný walkpoint ze seznamu přidělěných walkpointů.
		/// </summary>
		public CWalkPoint GetWalkPoint()
		{
			if (this.assignedWalkPoints.Count == 0)
			{
				return null;
			}

			// The integer Range excludes its upper bound, so the index is 0..Count-1. An empty
			// list returns null above.
			int rand = UnityEngine.Random.Range(0, this.assignedWalkPoints.Count);
			return this.assignedWalkPoints[rand];
		}
	}
}
