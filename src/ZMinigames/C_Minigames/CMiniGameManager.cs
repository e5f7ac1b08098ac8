/*
 * Chooses and hosts the single minigame for the player's current day. On Start it reads the day
 * from player data and takes the first config whose dayOfMinigame matches. It then instantiates
 * the first prefab with the same miniGameType under the canvas holder and keeps it hidden. Each
 * time an enemy requests a game, TryPlayMiniGame reactivates that instance and initializes it with
 * the stored config. This continues until SetMinigameDone, called after a lost game, marks it done
 * and disables it.
 */
using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
public class CMiniGameManager : MonoBehaviour
{
	[SerializeField] private List<CConfigMiniGameBase> miniGamesConfigs;

	[Header("Mini Games holder on Canvas")]
	[SerializeField] public RectTransform miniGamesCanvasHolder;

	private int actualDay;
	private bool actualMiniGameDone = false;

	[Header("Mini Games")]
	[SerializeField] private List<CMiniGameControllerBase> miniGamePrefabs;
	
	private CMiniGameControllerBase instantiatedMiniGamePrefab;
	private CConfigMiniGameBase	instantiatedMiniGameConfig;
	private bool miniGameWasInstantiated = false;

	public CMiniGameManager()
	{
	}

	private void Awake()
	{
		this.InitializationCheck();
	}
	
	private void Start()
	{
		this.actualDay = this.GetActualGameDay();
		this.InstantiateMiniGameForDay();
	}

	public void TryPlayMiniGame(CEnemyBase pEnemy)
	{
		// Does nothing once the day's minigame is done. With no matching config or prefab, only an
		// error is logged.
		if (this.miniGameWasInstantiated)
		{
			if (this.actualMiniGameDone) return;
			this.instantiatedMiniGamePrefab.gameObject.SetActive(true);
			this.instantiatedMiniGamePrefab.InitializeMiniGame(pEnemy, this.instantiatedMiniGameConfig);
			return;
		}

		CDebug.LogError("There is no miniGame for current day");
	}
	
	public bool IsActualMinigameDone()
	{
		return this.actualMiniGameDone;
	}
	
	public void SetMinigameDone()
	{
		actualMiniGameDone = true;
		DisableDoneMinigame();
	}

	public void DisableDoneMinigame()
	{
		this.instantiatedMiniGamePrefab.gameObject.SetActive(false);
	}

	private int GetActualGameDay()
	{
		return CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay();
	}

	private void InstantiateMiniGameForDay()
	{
		for (var index = 0; index < this.miniGamesConfigs.Count; index++)
		{
			// Configs form the outer loop and prefabs the inner. The first match in list order
			// returns, so later configs for the same day are ignored.
			if (this.miniGamesConfigs[index].dayOfMinigame != this.actualDay) continue;
			
			for (int j = 0; j < this.miniGamePrefabs.Count; j++)
			{
				if (this.miniGamesConfigs[index].miniGameType != this.miniGamePrefabs[j].miniGameType) continue;
				
				this.instantiatedMiniGamePrefab = Instantiate(this.miniGamePrefabs[j].gameObject, this.miniGamesCanvasHolder)
					.GetComponent<CMiniGameControllerBase>();
				// Hidden right after instantiation, with content disabled so that isActive starts
				// false.
				this.instantiatedMiniGamePrefab.gameObject.SetActive(false);
				this.instantiatedMiniGamePrefab.EnableContent(false);
				this.instantiatedMiniGameConfig = this.miniGamesConfigs[index];
				this.miniGameWasInstantiated = true;
				return;
			}
		}
	}

	private void InitializationCheck()
	{
		CAssert.IsAssigned(this.miniGamesCanvasHolder);

		if (ReferenceEquals(this.miniGamePrefabs , null))
		{
			CDebug.LogError("this.miniGamePrefabs == null -> InitializationCheck() -> CMiniGameManager()");
		}
		else
		{
			// An empty prefab list returns early, so the config list is not checked in that case.
			if (this.miniGamePrefabs.Count == 0)
			{
				CDebug.LogError("Number of minigame prefabs = 0 -> InitializationCheck() -> CMiniGameManager()");
				return;
			}
			else
			{
				for (int i = 0; i < this.miniGamePrefabs.Count; i++)
				{
					// Each null entry logs its own error, and the loop continues.
					if (this.miniGamePrefabs[i] == null)
					{
						CDebug.LogError("One or more mini game prefabs from list are missing. -> InitializationCheck() -> CMiniGameManager()");
					}
				}
			}
		}
		if (ReferenceEquals(this.miniGamesConfigs, null))
		{
			CDebug.LogError("this.listOfMiniGames == null -> InitializationCheck() -> CMiniGameManager()");
			return;
		}
		
		if (this.miniGamesConfigs.Count == 0)
		{
			CDebug.LogError("Number of minigames = 0 -> InitializationCheck() -> CMiniGameManager()");
			return;
		}

		for (int j = 0; j < this.miniGamesConfigs.Count; j++)
		{
			if (this.miniGamesConfigs[j] == null)
			{
				CDebug.LogError("One or more mini games from list are missing. -> InitializationCheck() -> CMiniGameManager()");
			}
		}
	}
}
}
