/*
 * Holds per-map scene references that game code queries: lights switched by quality, ambient sound
 * loops, spawn points, canvas objects and a camera offset. Awake asserts the navmesh manager is
 * set, creates the ambient list and sets the lights. Awake must run before PlayMapAmbientSounds or
 * StopAmbientSounds, because both use that list. PlayMapAmbientSounds fills the list with 2D
 * sources from the sound manager and starts each 3D ambient. StopAmbientSounds stops the collected
 * sources and every 3D ambient.
 */
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;
using UnityEngine.AI;

namespace ZombieKiller
{
	public class CMapController : CExtendedMonoBehaviour
	{
		[SerializeField]
		private EGameAmbientSoundLoops[] mapAmpientSoundLoops;
		[SerializeField]
		private CPlayAmbient3DSound[] mapAmbient3DSoundLoops;
		/// <summary>
		/// Holds the 2D sources returned in PlayMapAmbientSounds. Stopping does not empty the list,
		/// so a second play call appends new sources beside the old ones.
		/// </summary>
		private List<AudioSource> ambients;

		[Tooltip("Nepovinné. Světla, která se zapnou při nastavení HIGH kvality.")]
		[SerializeField]
		private GameObject lights;

		[SerializeField]
		[Tooltip("Objekt, se kterým může interagovat objekt z jiné scény a spustit jeho animaci.")]
		public Animator interactableObject;

		[SerializeField]
		[Tooltip("Objekty, se kterými lze interagovat.")]
		public List<GameObject> interactableObjects;

		[Tooltip("Objekty, které si vynstancují do GameControlleru pod canvas")]
		[SerializeField]
		private List<GameObject> canvasGOForGameController;

		[Tooltip("Povinné. Správce navmeshů. Pokud není reference přiřazena, budou enemáci chodit po původním navmeshi s defaultním agentem.")]
		[SerializeField]
		public CNavmeshManager navmeshManager;

		[SerializeField]
		private List<CSpawnPoint> spawnPoints = new List<CSpawnPoint>();

		[SerializeField]
		[Tooltip("Korekce kamery hráče.")]
		private Vector3 playerCameraPositionCorrect = Vector3.zero;
		
		private void Awake()
		{
			CAssert.IsAssigned (this.navmeshManager);

			this.ambients = new List<AudioSource>();

			// Lights are active only at quality setting 2; any other value deactivates them.
			this.ActivateMapLights(CSingleton<CZombieKiller>.Instance.settings.Quality == 2);
		}

		/// <summary>
		/// Vrátí default pozici, vztaženou proti hráčovi, kde GameControlller vytvoří tuto mapu
		/// </summary>
		public Vector3 GetCameraPlayerPositionCorrection()
		{
			return this.playerCameraPositionCorrect;
		}

		/// <summary>
		/// Slouží pro zapínání osvětlení od enginu.
		/// </summary>
		public void ActivateMapLights(bool pValue)
		{
			// The lights object is optional, so a null reference makes this a no-op.
			if (this.lights != null)
				this.lights.SetActive(pValue);
		}

		public void PlayMapAmbientSounds()
		{
			if (this.mapAmpientSoundLoops != null) 
			{
				for (int i = 0; i < this.mapAmpientSoundLoops.Length; i++) 
				{
					this.ambients.Add (CSingleton<CZombieKiller>.Instance.soundManager.PlayAmbientSound2D(this.mapAmpientSoundLoops[i], true));
				}
			}

			if (this.mapAmbient3DSoundLoops != null) 
			{
				for (int j = 0; j < this.mapAmbient3DSoundLoops.Length; j++) 
				{
						this.mapAmbient3DSoundLoops[j].PlayAmbient();
				}
			}
		}
		public void StopAmbientSounds()
		{
			if (this.mapAmpientSoundLoops != null) 
			{
				// Iterates the collected sources rather than the configured loops, so only sounds
				// started by PlayMapAmbientSounds are stopped.
				for (int i = 0; i < this.ambients.Count; i++) 
				{
					this.ambients[i].Stop ();
				}
			}

			if (this.mapAmbient3DSoundLoops != null) 
			{
				for (int j = 0; j < this.mapAmbient3DSoundLoops.Length; j++) 
				{
					this.mapAmbient3DSoundLoops[j].StopAmbient();
				}
			}
		}

		/// <summary>
		/// Vrací spawnpoiity, které použije game controller
		/// </summary>
		public List<CSpawnPoint> GetAllSpawnPoints()
		{
			// Returns the serialized list itself, so a caller's changes alter the map's own list.
			return this.spawnPoints;
		}

		/// <summary>
		/// Vrací spawnpoints, které je možné použít pro výběr nejbližšího.
		/// Jde o spawnpointy, kde removeFromRandomSelection je false.
		/// </summary>
		public List<CSpawnPoint> GetRandomableSpawnPoints()
		{
			// Builds a new list on each call and keeps inspector order. For example, points A, B
			// and C with B flagged give A and C. If every point is flagged, the list is empty.
			List<CSpawnPoint> randomSpawnPoints = new List<CSpawnPoint>();
			foreach (CSpawnPoint sp in this.spawnPoints)
			{
				if (!sp.removeFromRandomSelection)
				{
					randomSpawnPoints.Add (sp);
				}
			}

			return randomSpawnPoints;
		}

		/// <summary>
		/// Vrací objekty, které si GameController instancuje v Canvasu.
		/// </summary>
		public List<GameObject> GetAllCanvasGameObjects()
		{
			return this.canvasGOForGameController;
		}

		
	}
}
