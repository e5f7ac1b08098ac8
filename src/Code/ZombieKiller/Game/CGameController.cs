/*
 * Runs one gameplay session: it sets up the HUD, pools, weapons and sensitivity, and handles
 * pausing, special-round videos, level completion, the win or lose ending, and quitting back to
 * the menu. Its public fields are wired in the scene. The enemy, wave and level controllers come
 * from the same GameObject in Init, and the map controller is handed in later through
 * SetMapController. InitGame must run before the map is used, and SetPauseGame keeps a snapshot of
 * the controller and cursor state so that unpausing restores it. Ending a game sets GameEnded once
 * and opens a reward menu after an optional delay.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using SolvoTix;
using SolvoTix.Mobile;

namespace ZombieKiller
{
	[CSingletonAttribute("Singletons/CGameController", false, null, null)]
	public class CGameController : CSingleton<CGameController>
	{
		/// <summary>
		/// Set to true only by EndGame, and checked there so the analytics, reward and menu steps
		/// run once per session.
		/// </summary>
		public bool GameEnded { get; private set; }

		[SerializeField, Tooltip("Reference na FPS cameru.")]
		public Camera fpsCamera;

		[SerializeField, Tooltip("Reference na Weapon cameru.")]
		public Camera weaponCamera;

		[SerializeField, Tooltip("Reference na hrace.")]
		public CHud hud;

		[SerializeField, Tooltip("Reference na canvas.")]
		private GameObject canvas;

		[NonSerialized, Tooltip("Reference enemy managera.")]
		public CEnemyManager enemyManager;

		[NonSerialized, Tooltip("Manager vln enemáků.")]
		public CEnemyWaveController enemyWaveController;
		
		[SerializeField, Tooltip("Povinne. Reference na touch controller.")]
		public CFPSTouchController fpsTouchController;
		
		[Tooltip("Povinne. Reference na hrace.")]
		[SerializeField]
		public CPlayerController playerController;

		[NonSerialized]
		public CMapController mapController;

		[NonSerialized]
		public CLevelController levelController;

		[SerializeField, Tooltip("Drží odkazy na controllery special roundů.")]
		public CSpecialRoundsManager specialRoundsManager;

		[SerializeField, Tooltip("Reference na menumanager.")]
		public CMainGameMenuManager menuManager;
		
		[SerializeField, Tooltip("Reference na mini games manager.")]
		public CMiniGameManager miniGamesManager;

		[SerializeField, Tooltip("Reference to Player Game control tutorial.")]
		public CGameControlTutorial gameControlTutorial;

		[SerializeField, Tooltip("Objekt, pod který se instancují odpadnuté části z enemáků.")]
		public Transform bodyparts;

		[Tooltip("Refference to Game announcer.")]
		[SerializeField]
		public CGameAnnouncer gameAnnouncer;
		
		[SerializeField]
		public UnityEngine.UI.Text debugText;

		/// <summary>
		/// The speed to return to when unpausing. SetPauseGame writes 0 to Time.timeScale while
		/// paused and puts this value back afterwards.
		/// </summary>
		public float gameTimeScale = 1f;
		public bool isGamePaused = false;
		public bool specialRoundVideoVisible = false;
		/// <summary>
		/// These three hold the weapon, touch-controller and cursor-lock states captured when the
		/// game pauses, so unpausing can restore them rather than turn everything on.
		/// </summary>
		private bool lastWeaponState = false;
		private bool lastTouchControllerState = false;
		private bool lastLockCursorState = false;
		/// <summary>
		/// Divisor applied to the look sensitivity in ApplySensitivity. A value of 2 halves it, and
		/// InitGame resets it to 1.
		/// </summary>
		private float adjustSensitivityToWeapon = 1f;
		#region PublicMethods and Coroutines
		
		protected override void Awake()
		{
			base.Awake();
			GameEnded = false;
			CSingleton<CZombieKiller>.Instance.ReloadOnlineSettings();
		}
		
		/// <summary>
		/// Only for android
		/// </summary>
		private void OnApplicationPause(bool pauseStatus)
		{
			// The first-church tutorial modes never auto-pause when the app goes to the
			// background.
			if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial || CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.AFirstChurch)
			{
				return;
			}
			if (isGamePaused == false && pauseStatus == true)
			{
				// The game is paused and the pause menu opened only when no menu or popup is
				// already showing, so an open menu is not replaced.
				if (menuManager.IsActive == false && menuManager.IsPopupsActive == false)
				{
					SetPauseGame(true);
					menuManager.OpenMenu(EMainGameMenuType.PauseMenu);
				}				
			}
		}

		private void OnApplicationFocus(bool focusOnApp)
		{
			if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial || CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.AFirstChurch)
			{
				return;
			}
			if (isGamePaused == false && focusOnApp == false)
			{
				if (menuManager.IsActive == false && menuManager.IsPopupsActive == false)
				{
					SetPauseGame(true);
					menuManager.OpenMenu(EMainGameMenuType.PauseMenu);				
				}
			}
		}
		
		/// <summary>
		/// Prepares the session before the map scene is loaded. The loader calls this from Start
		/// before it begins loading the map.
		/// </summary>
		public void InitGame()
		{
			menuManager.Init();
			hud.SetHudComponentsVisible(true, 0f);
			CSingleton<CZombieKiller>.Instance.poolManager.Init();
			playerController.weaponController.InitWeaponController();
			adjustSensitivityToWeapon = 1f;
			// Runs after the divisor is reset to 1, so a weapon adjustment from an earlier session
			// does not carry over.
			ApplySensitivity();
			playerController.ApplyQualitySettings();
			hud.RefreshGameControlOrientation();
			// Objects on layer 10 never collide with other objects on layer 10.
			Physics.IgnoreLayerCollision(10, 10);
			gameAnnouncer.Init();
			// The enter-game sound handling is skipped only in the first-church tutorial.
			if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
			{
				CSingleton<CZombieKiller>.Instance.soundManager.SoundHandleEnterGame();	
			}

			CSingleton<CZombieKiller>.Instance.OnOpenGameFromGunSelect();
			CSingleton<CZombieKiller>.Instance.isInGame = true;
			playerController.gameplayAnalyzer.StartTracking();
			gameControlTutorial.Init();
		}

		/// <summary>
		/// Only the Normal and FirstChurchTutorial modes are handled here, so in any other mode
		/// this does nothing. Leaving the tutorial switches the mode to Normal before the teardown
		/// starts.
		/// </summary>
		public void QuitGame()
		{
			if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.Normal)
			{
				QuitFromNormalMode();
			}
			else if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
			{
				CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.Normal;
				QuitFromTutorialMode();
			}
		}

		/// <summary>
		/// Teardown order: stop sounds, deactivate enemies, return pooled objects, deactivate the
		/// player, black out the screen, then show the ad and change scene. The two quit paths
		/// differ only in the flag passed to SetComingGame.
		/// </summary>
		private void QuitFromNormalMode()
		{
			CSingleton<CZombieKiller>.Instance.soundManager.SoundHandleLeaveGame();
			CSingleton<CZombieKiller>.Instance.SetComingGame(true);
			enemyManager.DeactivateAllEnemies();
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnAllPooledComponents();
			playerController.DeactivatePlayer();
			hud.EnableAdsBlackScreen(true);
			StartCoroutine(ShowInterestitialAdCoroutine());
		}

		private void QuitFromTutorialMode()
		{
			CSingleton<CZombieKiller>.Instance.soundManager.SoundHandleLeaveGame();
			CSingleton<CZombieKiller>.Instance.SetComingGame(false);
			enemyManager.DeactivateAllEnemies();
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnAllPooledComponents();
			playerController.DeactivatePlayer();
			hud.EnableAdsBlackScreen(true);
			StartCoroutine(ShowInterestitialAdCoroutine());
		}

		/// <summary>
		/// If an interstitial is loaded, it is shown and the coroutine waits frame by frame until
		/// waitForInterestialToShow clears. It then waits one more frame before the scene loads.
		/// </summary>
		private IEnumerator ShowInterestitialAdCoroutine()
		{
			if (CSingleton<CZombieKiller>.Instance.adController.IsInterestitialLoaded())
			{
				// zobrazit reklamu
				CSingleton<CZombieKiller>.Instance.adController.ShowInterestitialAd();
				yield return null;
				while (CSingleton<CZombieKiller>.Instance.waitForInterestialToShow == true)
				{
					yield return null;
				}
			}
			yield return null;
			// Goes to the main menu when the current game version passes IsVersionActual against
			// the stored minimal version, and to the loading scene otherwise.
			if (CSingleton<CZombieKiller>.Instance.gameVersion.IsVersionActual(CSingleton<CZombieKiller>.Instance.settings.MinimalGameVersion))
			{
				SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.mainMenuSceneName);
			}
			else
			{
				SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.loadingSceneName);
			}
		}
		
		/// <summary>
		/// Nastaví herní čas.
		/// </summary>
		public void SetGameTimeScale(float pTimeScale)
		{
			// Keeps the value in gameTimeScale so that SetPauseGame can restore it after a pause.
			this.gameTimeScale = pTimeScale;
			Time.timeScale = pTimeScale;
		}
		
		/// <summary>
		/// Must run before pausing disables anything, or the snapshot would record the disabled
		/// states.
		/// </summary>
		private void SetLastControllersState()
		{
			lastWeaponState = playerController.weaponController.EnabledController;
			lastTouchControllerState = CSingleton<CGameController>.Instance.fpsTouchController.enabled;
			lastLockCursorState = CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.lockCursor;
		}

		/// <summary>
		/// Pausing snapshots and disables the weapon and touch input, unlocks the cursor and sets
		/// the time scale to 0. Unpausing restores the snapshot and gameTimeScale.
		/// </summary>
		public void SetPauseGame(bool pState)
		{
			// Repeated calls with the same state return here. A second pause call therefore cannot
			// overwrite the snapshot with already disabled states.
			if (isGamePaused == pState)
			{
				Debug.Log("isGamePaused already has state: " + pState);
				return;
			}
			isGamePaused = pState;
			CSingleton<CZombieKiller>.Instance.soundManager.PauseAllSounds(pState);
			if (pState)
			{
				SetLastControllersState();
                playerController.weaponController.EnableController(false, false, false, false, false);
				CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.lockCursor = false;
				Cursor.visible = true;
				CSingleton<CGameController>.Instance.fpsTouchController.enabled = false;
				
			}
			else
			{
				playerController.weaponController.EnableController(lastWeaponState, false, false, false, false);
				CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.lockCursor = lastLockCursorState;
				// The cursor is shown only when it was unlocked before the pause.
				Cursor.visible = !lastLockCursorState;
				CSingleton<CGameController>.Instance.fpsTouchController.enabled = lastTouchControllerState;
			}
			// Example: after SetGameTimeScale(0.5f), a pause gives a time scale of 0 and unpausing
			// gives 0.5, not 1.
			Time.timeScale = pState ? 0f : gameTimeScale;
		}

		public void OnSpecialRoundVideoStart(bool start)
		{
			if (start)
			{
				playerController.weaponController.EnableController(/* state */false, /* state for special round video*/ true, false, false, /* center selected weapon */ true);
				specialRoundVideoVisible = true;
			}
			else
			{
				specialRoundVideoVisible = false;
				playerController.weaponController.EnableController(/* state */ true, /* state for special round video*/ true, false, false, /* center selected weapon */ true);
			}
		}

		/// <summary>
		/// Locks the cursor and turns look rotation on or off together with the weapon controller.
		/// For a bonus level, the fourth EnableController argument receives the inverse of pWin.
		/// </summary>
		public void SetPlayerActive(bool pValue, bool pWin, bool comingFromBonusGame)
		{
			fpsTouchController.m_MouseLook.SetCursorLock(pValue);
			fpsTouchController.m_MouseLook.rotationEnabled = pValue;

			if (comingFromBonusGame)
			{
				playerController.weaponController.EnableController(pValue, false, true, false == pWin, false);	
			}
			else
			{
				playerController.weaponController.EnableController(pValue, false, true, pWin, false);
			}			
		}

		/// <summary>
		/// With the debug flag dontEndGame set, nothing happens. Otherwise the HUD fades over 1
		/// second, and an attacking weapon is forced back to Idle.
		/// </summary>
		public void LevelCompleted()
		{
			if (CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
			{
				Debug.Log("Dont end game config is on!");
				return;
			}
			hud.levelCompleted.ShowLevelCompletedGroup();
			hud.SetHudComponentsVisible(false, 1f);
			if (playerController.weaponController.State == EWeaponState.Attacking)
			{
				playerController.weaponController.SetState(EWeaponState.Idle, true);
			}
			hud.levelCompleted.SetAnim(true);
		}

		/// <summary>
		/// Ends the session with a win or a loss and opens the matching reward menu after pDelay
		/// seconds through this.Timer.
		/// </summary>
		public void EndGame(bool pWin, float pDelay = 0)
		{
			PlayerPlayedTutorial();
			hud.SetHudComponentsVisible(false, 1f);
			CSingleton<CZombieKiller>.Instance.soundManager.SoundHandlePlayerSurvived(pWin);
			var levelId = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
			var level = levelController.GetLevelInfo(levelId);
			// A bonus level always counts as a win, whatever pWin the caller passes in.
			if (level.levelType == ELevelType.Bonus)
			{
				pWin = true;
			}
			CSingleton<CZombieKiller>.Instance.soundManager.SoundHandlePlayerWon(pWin);
			// This return comes after the tutorial flag, HUD fade and sound calls, so a repeated
			// call still runs those calls but nothing below.
			if (GameEnded == true)
			{
				return;
			}
			var winLose = "lose";
			if (pWin)
			{
				winLose = "win";	
			}

			if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
			{
				CSingleton<CGoogleAnalyticsZK>.Instance.LogGBLoseWin(winLose, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());	
			}
			
			// Gameplay tracking stops on a loss or on a bonus-level win. A normal win leaves the
			// analyzer running.
			if (pWin == true)
			{
				if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
				{
					CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendWinDayFirstPass(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());	
				}
				else
				{
					CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendTutorialWinChurchFirstPass();	
				}
				
				if (level.levelType == ELevelType.Bonus)
				{
					playerController.gameplayAnalyzer.StopTracking(true);
				}
			}
			else
			{
				playerController.gameplayAnalyzer.StopTracking(true);
			}
			
			CSingleton<CZombieKiller>.Instance.LastGameResult = pWin;
			hud.evaluationController.SetWin(pWin);
			GameEnded = true;
			SetPlayerActive(false, pWin, level.levelType == ELevelType.Bonus);
			// Bonus levels open the bonus reward menu, and all other levels open the regular
			// reward menu.
			var evaluationMenu = level.levelType == ELevelType.Bonus ? EMainGameMenuType.BonusLevelrReward : EMainGameMenuType.Reward;
			this.Timer(() =>
			{
				// Only the evaluation controller that matches the chosen menu gets
				// calculateRewards set, just before that menu opens.
				if (evaluationMenu == EMainGameMenuType.Reward)
				{
					hud.evaluationController.calculateRewards = true;
				}
				else if (evaluationMenu == EMainGameMenuType.BonusLevelrReward)
				{
					hud.evaluationBonusController.calculateRewards = true;
				}
				menuManager.OpenMenu(evaluationMenu);
			} , pDelay);
		}


		public void SetWeaponSensitivityValue(float pValue)
		{
			adjustSensitivityToWeapon = pValue;
			ApplySensitivity();
		}

		/// <summary>
		/// Scales the stored touch sensitivity by screen size and divides it by the screen density
		/// and the weapon divisor. Example: sensitivity 60, a 1920x1080 screen at 400 dpi and a
		/// divisor of 1 give X = 60*1920/1000/4 = 28.8 and Y = 60*1080/1000/4 = 16.2.
		/// </summary>
		public void ApplySensitivity()
		{
			CMouseLook myMouseLook = fpsTouchController.m_MouseLook;
			var dpis = Screen.dpi / 100f;
			// Screen.dpi is 0 when the density is unknown, so the divisor falls back to 1 to avoid
			// dividing by zero.
			if (dpis <= 0f)
			{
				dpis = 1f;
			}
			var xSensitivity = CSingleton<CZombieKiller>.Instance.settings.TouchSensitivity * Screen.width / 1000f;
			var ySensitivity = CSingleton<CZombieKiller>.Instance.settings.TouchSensitivity * Screen.height / 1000f;
			myMouseLook.XSensitivity = xSensitivity / dpis / adjustSensitivityToWeapon;
			myMouseLook.YSensitivity = ySensitivity / dpis / adjustSensitivityToWeapon;
		}
		
		public void OnFinishLoadingGame()
		{

		}

		public void OnLoadingGameStart()
		{

		}

		/// <summary>
		/// Applies the map's camera position correction to the player. Each canvas object the map
		/// supplies is then instantiated as a child of this controller's canvas.
		/// </summary>
		public void SetMapController(CMapController pMapController)
		{
			mapController = pMapController;
			playerController.SetCameraPositionCorection(mapController.GetCameraPlayerPositionCorrection());
			var objects = mapController.GetAllCanvasGameObjects();
			foreach (var obj in objects)
			{
				var go = Instantiate(obj, canvas.transform);
			}
		}
		
		#endregion
		#region PrivateMethods and Coroutines
		/// <summary>
		/// Marks the initial tutorial as played only when the current mode is FirstChurchTutorial.
		/// </summary>
		private void PlayerPlayedTutorial()
		{
			if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
			{
				CSingleton<CZombieKiller>.Instance.playedInitialTutorial = true;
			}
		}
		#endregion
		
		
		#region Protected methods
		/// <summary>
		/// Fetches the level, enemy and wave controllers from this same GameObject, so those
		/// components must sit beside this one.
		/// </summary>
		protected override void Init()
		{
			levelController = GetComponent<CLevelController>();
			enemyManager = GetComponent<CEnemyManager>();
			enemyWaveController = GetComponent<CEnemyWaveController>();
		}
		#endregion
	}
}
