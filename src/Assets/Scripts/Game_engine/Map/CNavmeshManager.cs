using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.AI;

namespace ZombieKiller
{
	/// <summary>
	/// Systém pro algoritmus měnící navmeshe pro enemáky na mapě, kde jsou definované navmeshe.
	/// </summary>
	public class CNavmeshManager : CExtendedMonoBehaviour
	{
		[SerializeField]
		[Tooltip("Vygenerované navmeshe pro tuto mapu.")]
		private List<NavMeshSurface> surfaces = new List<NavMeshSurface>();

		/// <summary>
		/// Only when the inspector list is empty, collects surfaces from this object and its active
		/// children.
		/// </summary>
		void Awake()
		{
			// pokud používající scena ručně nedefinuje navmeshe k surfaces, tak spojite pouze navmeshe k tomuto manageru (musí ale na něm být)
			if (this.surfaces.Count == 0)
			{
				foreach (NavMeshSurface surf in this.GetComponentsInChildren<NavMeshSurface>())
				{
					this.surfaces.Add(surf);
				}
			}
		}

		/// <summary>
		/// Algoritmus pro výběr nejlepšího agenta k aktuální velikosti enemáka.
		/// Metoda funguje tak že nejdříve zkontroluje, zda je současné ID navmeshe použitého 
		/// enemákem nalezeno mezi navmeshi. Pokud ne, zvolí to ID u navmeshe, který má radius ke kterému 
		/// se nejvíce přibližuje radius předávaný enemákem.
		/// Metoda nepoužívá "Blend both" algoritmus.
		/// </summary>
		public int GetMostSuitableSurfaceAgentId(int pCurrentAgentId, float pRadius)
		{
			// If the current agent already has a surface on this map, it is kept unchanged.
			foreach (NavMeshSurface surface in this.surfaces)
			{
				if (surface.agentTypeID == pCurrentAgentId)
				{
					return pCurrentAgentId;
				}
			}

			int finalID = 0;
			// Only a radius difference below 666 can win; with no surfaces, 0 is returned.
			// Example: radius 0.6 against surfaces of 0.5 and 1.0 picks 0.5 (difference 0.1). On a
			// tie the first surface listed wins.
			float minDiff = 666f;

			foreach (NavMeshSurface surface in this.surfaces)
			{
				NavMeshBuildSettings surfaceSettings = NavMesh.GetSettingsByID(surface.agentTypeID);

				if (Mathf.Abs(pRadius - surfaceSettings.agentRadius) < minDiff)
				{
					minDiff = Mathf.Abs(pRadius - surfaceSettings.agentRadius);
					finalID = surface.agentTypeID;
				}
			}

			return finalID;
		}
	}
}
