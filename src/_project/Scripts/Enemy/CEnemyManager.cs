using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Object = System.Object;

namespace ZombieKiller
{
	/// <summary>
	/// Manager, dealing with spawning enemies. It is on FPSCamera!
	/// </summary>
	public class CEnemyManager : MonoBehaviour
	{
		/// <summary>
		/// Pouze debug. Počet LeanTweenCallů všech enemáků dohromady.
		/// </summary>
		[SerializeField, Tooltip("Pouze debug. Počet LeanTweenCallů všech enemáků dohromady.")]
		public int leanTweenCalls;

		/// <summary>
		/// Pouze debug. Posledna hodnota pro výpočet diffu mezi sekundovýma intervalama.
		/// </summary>
		private int lastLeanTweenCalls;

		/// <summary>
		/// Maximální počet enemáků, kteří se mají spawnout. Používá se pro kontrolu, jestli hra skončila - až jsou všichni zabiti.
		/// </summary>
		[NonSerialized]
		public int totalEnemyCount;

		/// <summary>
		/// Kolik enemáků se zatím spawnulo. Pokud se bude rovnat totalEnemyCount, spawn skončil.
		/// </summary>
		private int enemiesSpawned;

		/// <summary>
		/// List všech enemáků, kteří jsou aktuální aktivní.
		/// </summary>
		[SerializeField]
		public List<CEnemyBase> enemies = new List<CEnemyBase>();

		/// <summary>
		/// True, pokud enemáci, kteří jsou responleni při preq nebo různých jiných triggerech, nejsou před triggerem vůbec spawnuti.
		/// </summary>
		private bool awaitsTrigger;

		#region spawning
		/// <summary>
		/// Spawnpointy v daném levelu.
		/// </summary>
		private List<CSpawnPoint> spawnPoints;

		/// <summary>
		/// Spawnpointy v daném levelu, které mají v inspectoru Randomable = true.
		/// </summary>
		private List<CSpawnPoint> randomableSpawnPoints;

		/// <summary>
		/// ChangeTarget takes 1 off the offset and caps it at attackRange, so enemies stop about 2
		/// units short of the first walk point.
		/// </summary>
		private const int SPAWN_WALKPOINT_OFFSET = 3;
		#endregion

		/// <summary>
		/// Callback volaný po spočítání všech nepřátel.
		/// </summary>
		private static Action
		ceckEndGameAction,
		clearEnemyWaveProgressBarAction,
		checkLevelCompletedAction;

		/// <summary>
		/// Seconds after the last kill before CheckEndOfgame. That adds another 2 s before EndGame.
		/// </summary>
		private int checkEndGameDelay = 2;

		
		private void Start ()
		{
		}
		
		/// <summary>
		/// Debug method. Print out cout of running Lean-tweens every second.
		/// </summary>
		public IEnumerator DebugLeanTweenCalls ()
		{
			while (true)
			{
				if (CScriptableSingleton<CConfigDebug>.Instance.debugLeanTween)
				{
					Debug.Log ("LTcalls: " + ((leanTweenCalls) - (lastLeanTweenCalls)) + "/sec | enemies = " + enemies.Count + " | total = " + leanTweenCalls);
					// Warns above 150 tween updates per second per active enemy, with at least one
					// enemy assumed. For example, 4 enemies warn above 600.
					if (leanTweenCalls - lastLeanTweenCalls > 150 * Mathf.Max(enemies.Count,1))
					{
						Debug.LogWarning ("LT HIGH! [" + (leanTweenCalls - lastLeanTweenCalls) + "]");
					}
				}
				// Updated even when logging is off, so turning it on does not report a backlog.
				lastLeanTweenCalls = leanTweenCalls;
				yield return new WaitForSeconds (1);
			}
		}
		
		#region spawning
		/// <summary>
		/// Starts spawning entire set of enemies from CEnemyWaveController.
		/// </summary>
		/// <param name="pWaves">Wave number.</param>
		/// <param name="pTrigger">(Optional) True, if trigger activates the wave itself, not time.</param>
		public void StartGeneratingEnemies (List<CWaveData> pWaves, bool pTrigger = false)
		{
			spawnPoints = CSingleton<CGameController>.Instance.mapController.GetAllSpawnPoints ();
			randomableSpawnPoints = CSingleton<CGameController>.Instance.mapController.GetRandomableSpawnPoints ();

			CSingleton<CGameController>.Instance.enemyWaveController.waveCount = pWaves.Count;

			foreach (CWaveData waveData in pWaves)
			{
				int waveIndex = pWaves.IndexOf (waveData);

				foreach (CUnitData unit in waveData.units)
				{
					// Sleeper waves are neither counted nor scheduled on a normal start. waveType
					// is the same for every unit, so the break skips the whole wave, and
					// awaitsTrigger keeps AllEnemiesSpawned false.
					if (waveData.waveType == EWaveType.Sleeper && !pTrigger)
					{
						//pokud se nejedná o trigger a nepřítel je spící (ty jsou spuštěný triggerem - presket apod)
						awaitsTrigger = true;
						break;
					}
					// A trigger pass schedules only sleeper waves. The others were counted on the
					// first call, so totalEnemyCount is not doubled.
					if (waveData.waveType != EWaveType.Sleeper && pTrigger)
					{
						//při triggeru se spouští pouze spící vlny, ostatní už běží
						break;
					}
					
					// Counted now but spawned later, so AllEnemiesSpawned stays false until every
					// timer has fired.
					totalEnemyCount += unit.count;
					
					// Fires at the wave's start time plus the unit's own delay.
					this.Timer (()=>SpawnEnemy (unit.enemyType, waveIndex, unit.spawnPointIndex, unit.count), waveData.startTime + unit.timeToSpawn);
				}
			}
			
			CSingleton<CGameController>.Instance.enemyWaveController.UpdateEnemyCountText ();
		}

		/// <summary>
		/// All enemies marked AwaitsTrigger = true are triggered to spawn, together with their attack.
		/// </summary>
		public void TriggerGeneratingSleepingEnemies ()
		{
			// Cleared first so that, once the trigger pass ends, AllEnemiesSpawned depends only on
			// the counts.
			awaitsTrigger = false;

			//Devil pirat scene - chase, priest attack
			if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel() == 9)
			{
				this.Timer (() => CSingleton<CGameController>.Instance.specialRoundsManager.priestRound.StartPriestScene(), 3f);
			}
			//Dangerous lamp scene - spider attack
			else if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel() == 79)
			{
				this.Timer (() => CSingleton<CGameController>.Instance.specialRoundsManager.spiderRound.StartSpiderScene(), 1f);
			}

			StartGeneratingEnemies(CSingleton<CGameController>.Instance.enemyWaveController.waves, true);
		}

		public void OnEnemyKilled (CEnemyBase pEnemy)
		{
			if (enemies.Count == 0)
			{
				Debug.LogError ("0 enemies left. OnEnemyKilled cant be called!");
				return;
			}

			enemies.Remove (pEnemy);

			if (!CScriptableSingleton<CConfigDebug>.Instance.testEnemy)
			{
				CSingleton<CGameController>.Instance.enemyWaveController.OnEnemyKilled (pEnemy);
			}

			if (CScriptableSingleton<CConfigDebug>.Instance.debug)
			{
				Debug.Log (enemies.Count + " enemies remains");
			}

			// Level completion is checked now, and end of game after checkEndGameDelay. Both
			// require every spawn to be done.
			if (enemies.Count == 0)
			{
				this.Timer (CheckEndOfgame, checkEndGameDelay);

				if (AllEnemiesSpawned ())
				{
					CheckLevelCompleted ();
				}
			}
		}

		/// <summary>
		/// Deactivates all spawned enemies. Used when restarting level.
		/// </summary>
		public void DeactivateAllEnemies ()
		{
			foreach (CEnemyBase enemy in enemies)
			{
				CSingleton<CZombieKiller>.Instance.poolManager.Enemies.Return (enemy.gameObject);
			}
		}

		private void CheckLevelCompleted ()
		{
			if (enemies.Count == 0 && AllEnemiesSpawned ())
			{
				CSingleton<CGameController>.Instance.LevelCompleted ();
			}
		}
		#endregion
		
		#region private
		/// <summary>
		/// Spawning one enemy or several (pCount) of them.
		/// </summary>
		/// <param name="pEnemyType">Index of enemy type to spawn.</param>
		/// <param name="pWaveIndex">Wave number.</param>
		/// <param name="pSpawnPointIndex">Index of spawnpoint used.</param>
		/// <param name="pCount">Count of enemies to spawn.</param>
		public void SpawnEnemy (EEnemyType pEnemyType, int pWaveIndex, int pSpawnPointIndex = 0, int pCount = 1)
		{
			// Once the game has ended, pending timers still fire but spawn nothing, and
			// enemiesSpawned stops growing.
			if (CSingleton<CGameController>.Instance.GameEnded)
			{
				return;
			}

			CSingleton<CGameController>.Instance.enemyWaveController.OnEnemySpawned (pWaveIndex);

			CSpawnPoint spawnPoint;
			//if level config contains random/0 spawnpoint - choose any from the LevelSpawnPoints.
			if (pSpawnPointIndex == 0 || pSpawnPointIndex > spawnPoints.Count)
			{
				if (randomableSpawnPoints.Count == 0)
				{
					// With no randomable points, any spawn point is used.
					Debug.LogError ("Number of randomable spawnpoints is 0 and you are trying to spawn at random spawnpoint!");
					spawnPoint = spawnPoints [UnityEngine.Random.Range (0, spawnPoints.Count)];
				}
				else
				{
					int randomSpawnPointIndex = UnityEngine.Random.Range (0, randomableSpawnPoints.Count);
					spawnPoint = randomableSpawnPoints [randomSpawnPointIndex];
				}
			}
			//Otherwise spawn at specified one (to spawn bosses from mid of level)
			else
			{
				spawnPoint = spawnPoints [pSpawnPointIndex - 1];
			}

			//Spawn pCount How Many Enemies should be spawned in the moment
			for (int i = 0; i < pCount; i++)
			{
				//Spawn new enemy and assign him certain spawn point + set initial movement target
				GameObject enemy = GetEnemyGO (pEnemyType);
				CEnemyBase enemyScript = enemy.GetComponent<CEnemyBase> ();
				
				//Spawn randomly on spawnpoint circle
				Vector3 position = spawnPoint.GetSpawnPosition ();
				enemy.transform.position = position;
				enemy.transform.rotation = Quaternion.identity;

				// Placed and prepared before SetActive, so the object activates at the spawn
				// position.
				enemyScript.OnBeforeActivate ();
				enemy.SetActive (true);
				enemyScript.OnAfterActivate ();

				//If limitedWalkPath is set, set walkpoint as first target - spawn point should have this value bigger than 2
				CWalkPoint walkPoint = spawnPoint.GetWalkPoint ();
				if (walkPoint != null)
				{
					enemyScript.movementController.ChangeTarget (walkPoint.transform, walkPoint, SPAWN_WALKPOINT_OFFSET);
				}
				else
				{
					// Without a walk point, the enemy first heads to the spawn point itself with
					// offset 5.
					enemyScript.movementController.ChangeTarget (spawnPoint.transform, null, 5);
				}
				enemyScript.OnAfterStartMovement ();
				//After he kills the wave the bar count will be reduced properly
				enemyScript.waveIndex = pWaveIndex;
				
				enemies.Add (enemy.GetComponent<CEnemyBase> ());
				
				// Counted per enemy, so a unit with count 3 adds 3, matching totalEnemyCount.
				enemiesSpawned++;
			}
		}

		/// <summary>
		/// Checks if all enemies got killed.
		/// If yes - call CGameController EndGame method.
		/// </summary>
		private void CheckEndOfgame ()
		{
			// Checked again because spawns can still happen during the delay.
			if (enemies.Count == 0 && AllEnemiesSpawned () && !CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
			{
				this.Timer (() => CSingleton<CGameController>.Instance.EndGame (true), 2f);
			}
		}

		private bool AllEnemiesSpawned ()
		{
			// Exact equality, and false while sleeper waves wait for their trigger.
			return totalEnemyCount == enemiesSpawned && !awaitsTrigger;
		}
		
		/// <summary>
		/// Returns one enemy from enemy pool with specified index.
		/// </summary>
		/// <param name="pEnemyType">Enemy pool index.</param>
		private GameObject GetEnemyGO (EEnemyType pEnemyType)
		{
			// The pool index is the enum's integer value.
			return CSingleton<CZombieKiller>.Instance.poolManager.Enemies.TryGet<CEnemiesPoolId> ((int) pEnemyType).gameObject;
		}
		#endregion
	}
}
