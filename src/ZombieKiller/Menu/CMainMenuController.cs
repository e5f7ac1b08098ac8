/*
 * Runs the main menu scene as a singleton that holds the menu's managers and controllers. Awake
 * checks that the required references are assigned. Init fetches components from this GameObject,
 * sets up the level-select config before the map manager and reloads the online settings. Start
 * resets the time scale, restores the shop and opens either gun select or the main menu, depending
 * on whether the player is returning from a game.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolvoTix;

namespace ZombieKiller
{
	[CSingletonAttribute(false)]
	public class CMainMenuController : CSingleton<CMainMenuController>
	{
		[SerializeField, Tooltip("Povinné. Promo manager.")]
		public CZKPromoManager promoManager;
		
		[SerializeField, Tooltip("")]
		public CMainMenuManager menuManager;

		[SerializeField, Tooltip("Povinné. Hint manager.")]
		public CHintManager hintManager;
		
		[NonSerialized]
		public CUIEffectsManager effectsManager;
		
		[SerializeField, Tooltip("Povinne.")]
		public CGunSelectController gunSelectController;

		[SerializeField, Tooltip("Povinne.")]
		public CUIBuyMenu buyMenuController;

		[SerializeField, Tooltip("Povinne.")]
		public CShopMenu shopMenuController;
		
		[SerializeField, Tooltip("Povinne.")]
		public CLevelSelectMapManager levelSelectMapManager;

		public CLevelSelectMapConfig levelSelectMapConfig;
		protected override void Awake()
		{
			base.Awake();
			
			CAssert.IsAssigned(gunSelectController);
			CAssert.IsAssigned(buyMenuController);
			CAssert.IsAssigned(shopMenuController);
			CAssert.IsAssigned(levelSelectMapManager);
		}

		/// <summary>
		/// The level-select config and effects manager must sit on this same GameObject. The config
		/// is initialised before the map manager that follows.
		/// </summary>
		protected override void Init()
		{
			levelSelectMapConfig = GetComponent<CLevelSelectMapConfig>();
			CAssert.IsAssigned(levelSelectMapConfig);
			levelSelectMapConfig.Init();
			effectsManager = GetComponent<CUIEffectsManager>();
			CSingleton<CZombieKiller>.Instance.ReloadOnlineSettings();
			base.Init();
			levelSelectMapManager.InitializeMapManager();
		}

		private void OnEnable()
		{
			// bez tohodle blbne okno "pro 1.kolo koupit zbraň"
			hintManager.SetActiveHint(CHintManager.HINT_0_WELCOME);
		}

		public void Start()
		{
			// Time.timeScale carries over between scene loads, so a value left by a pause or a
			// slowed game is reset to normal speed here.
			Time.timeScale = 1f;
			shopMenuController.Init();
			// A player returning from a game lands on gun select, and everyone else lands on the
			// main menu.
			if (CSingleton<CZombieKiller>.Instance.IsComingFromGame())
			{
				menuManager.OpenMenu(EMainMenuType.GunSelect,  true, /* immediately */ false);
			}
			else
			{
				menuManager.OpenMenu(EMainMenuType.MainMenu,  true, /* immediately */ false);
			}

			if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
			{
				CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendStartMainMenuFirstPass();	
			}
			
			// With the debug startGame flag set, the gun-select flow is run through and the game
			// scene is loaded directly.
			if (CScriptableSingleton<CConfigDebug>.Instance.startGame == true)
			{
				menuManager.OpenMenu(EMainMenuType.GunSelect, true, true);
				CSingleton<CZombieKiller>.Instance.OnOpenGunSelectFromMenu();
				CSingleton<CZombieKiller>.Instance.OnCloseGunSelectToGame();
				SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName);
			}
			CSingleton<CZombieKiller>.Instance.soundManager.PlayMainMenuSounds();
		}
	}
}
