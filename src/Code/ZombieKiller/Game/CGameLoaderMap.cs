/*
 * Loads the map for the current level into the game scene. Awake shows the loading curtain and
 * builds the map-to-scene table. Start initialises the game controller, picks a scene name and
 * loads that scene additively while the HUD shows a percentage. When the load finishes, it finds
 * the scene's Map-tagged object, hands it to the game controller, starts the enemy waves and hides
 * the curtain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
	/// Načítá mapu pod fold.
	/// </summary>
	public class CGameLoaderMap : MonoBehaviour
	{
		float progress;
		/// <summary>
		/// Maps each EMap value to the scene name loaded for it. EMap.None has no entry.
		/// </summary>
		private Dictionary<EMap, string> mapsScenes = new Dictionary<EMap, string>();
		private void Awake()
		{
			// The curtain goes up in Awake, before any loading, and comes down only in
			// OnCompleteLoad.
			CSingleton<CGameController>.Instance.hud.SetCurtainActive(/* state */true);
			ConfigMapNames();
		}
		
		void Start()
		{
			// InitGame runs before the map load starts, so the HUD, pools and weapons are ready
			// before any map content appears.
			CSingleton<CGameController>.Instance.OnLoadingGameStart();
			CSingleton<CGameController>.Instance.InitGame();
			InitAndLoadMap();
		}

		private void ConfigMapNames()
		{
			mapsScenes.Add(EMap.Church, "1Church");
			mapsScenes.Add(EMap.Hospital, "2Hospital");
			mapsScenes.Add(EMap.Forest, "3Forest");
			mapsScenes.Add(EMap.PoliceStation, "4PoliceStation");
			mapsScenes.Add(EMap.Underground, "5Underground");
			mapsScenes.Add(EMap.UndegroundBasecamp, "6UndegroundBasecamp");
			mapsScenes.Add(EMap.UndegroundBasecamp2, "6UndegroundBasecamp2");
			mapsScenes.Add(EMap.Street, "7Street");
			mapsScenes.Add(EMap.Ship, "8Ship");
			mapsScenes.Add(EMap.Motel, "9Motel");
			mapsScenes.Add(EMap.NuclearPowerPlant, "10NuclearPowerPlant");
			mapsScenes.Add(EMap.DirtyRound, "DirtyRound");
			mapsScenes.Add(EMap.Tutorial, "Tutorial");
		}

		/// <summary>
		/// Returns null and logs an error when the map has no entry in the table.
		/// </summary>
		private string GetSceneName(EMap pMap)
		{
			string sceneName = string.Empty;
			if (mapsScenes.TryGetValue(pMap, out sceneName))
			{
				return sceneName;
			}
			CDebug.LogError("Bad map scene name: " + sceneName);
				return null;
		}
		
		/// <summary>
		/// Each later source overrides the earlier one: the level's map, then the debug map, then
		/// the editor-only name, and finally the tutorial scene. In the tutorial mode, the tutorial
		/// scene is always loaded.
		/// </summary>
		private void InitAndLoadMap()
		{
			string mapName = GetMapNameForActualLevel();

			if (CScriptableSingleton<CConfigDebug>.Instance.mapName != EMap.None)
			{
				mapName = GetSceneName(CScriptableSingleton<CConfigDebug>.Instance.mapName);
			}
			if (string.IsNullOrEmpty(CScriptableSingleton<CConfigDebug>.Instance.onlyEditorLoadMapName) == false)
			{
				mapName = CScriptableSingleton<CConfigDebug>.Instance.onlyEditorLoadMapName;
			}
			if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
			{
				mapName = CScriptableSingleton<CConfigGame>.Instance.tutorialSceneName;
			}
			
			StartCoroutine(LoadGameMapScene(mapName));
			var playerLevel = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
			var playerDay = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay();
			var level = CSingleton<CGameController>.Instance.levelController.GetLevelInfo(playerLevel);
			CSingleton<CGameController>.Instance.hud.levelWelcome.SetTypeOfLevel(level.levelType, playerDay);
		}

		private IEnumerator LoadGameMapScene(string pLoadingMap)
		{
			AsyncOperation operation;
			// Additive loading keeps the current scene, and with it the game controller and HUD,
			// alive next to the map.
			operation = SceneManager.LoadSceneAsync(pLoadingMap, LoadSceneMode.Additive);

			while (!operation.isDone)
			{
				var progress = operation.progress;
				SetProgress(progress);
				yield return null;
			}
			
			OnCompleteLoad();
		}
		
		/// <summary>
		/// The map controller is attached before the waves start, and enemy waves are skipped when
		/// the debug dontGenerateEnemies flag is set.
		/// </summary>
		private void OnCompleteLoad()
		{
			LoadMapController();
			if (CScriptableSingleton<CConfigDebug>.Instance.dontGenerateEnemies == false)
			{
				CSingleton<CGameController>.Instance.enemyWaveController.OnStartGame();
			}

			SetProgress(1f);
			CSingleton<CGameController>.Instance.OnFinishLoadingGame();
			CSingleton<CGameController>.Instance.hud.SetCurtainActive(false);
			CSingleton<CGameController>.Instance.hud.levelWelcome.SetAnim(true);
			CSingleton<CZombieKiller>.Instance.soundManager.PlayMapMusic();
		}
		
		private void LoadMapController()
		{
			// Looks for objects tagged Map and logs an error when there is not exactly one. Only
			// the first one found is used.
			var mapControllers = GameObject.FindGameObjectsWithTag("Map");
			if (mapControllers.Length == 0)
			{
				Debug.LogError("Ve scene neni mapa.");
			}
			else if (mapControllers.Length > 1)
			{
				Debug.LogError("Ve scene je vice controlleru map.");
			}
			var mapController = mapControllers[0].GetComponent<CMapController>();
			if (mapController == null)
			{
				Debug.LogError("Nebyl nalezen map controller.");
			}
			CSingleton<CGameController>.Instance.SetMapController(mapController);
		}
		
		/// <summary>
		/// Rounds to a whole percentage. Example: 0.456 becomes 46, shown as "46%".
		/// </summary>
		private void SetProgress(float pProgress)
		{
			this.progress = pProgress;
			var perentageProgress = Mathf.RoundToInt(pProgress * 100);
			
			CSingleton<CGameController>.Instance.hud.SetLoadingText(perentageProgress + "%");
		}

		private string GetMapNameForActualLevel()
		{
			var playerLevel = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
			var level = CSingleton<CGameController>.Instance.levelController.GetLevelInfo(playerLevel);
			return GetSceneName(level.mapName);
		}
	}
}
