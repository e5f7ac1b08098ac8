/*
 * Loads the player's save on Init, or creates and saves a new one, builds the weapon and shop-item
 * data managers on that data, and fetches and asserts the sound, ad, thread, billing, play
 * services, messaging and analytics components on its own GameObject. Other code reaches it
 * through Instance for configs, coins, level rewards and player data, and calls its menu hooks as
 * the UI moves between main menu, gun select and game. Data is saved on quit, on pause and through
 * SaveGame. Methods that read playerData directly need Init to have run first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolvoTix;
using SolvoTix.Mobile;
using System;
using Action = System.Action;

namespace ZombieKiller
{
    /// <summary>
    /// Config arrays and the day-reward table are assigned in the inspector. InitialAssignmentCheck
    /// only logs empty arrays or null entries, so Init carries on regardless.
    /// </summary>
    [CSingleton("Singletons/CZombieKiller", true)]
    public class CZombieKiller : CSingleton<CZombieKiller>
    {
		[SerializeField]
		[Tooltip("Pov. Zde se vyplni vsechny configy na zbrane.")]
		public CConfigPlayerWeaponBase[] configPlayerWeapon;
		/// <summary>
		/// Init and SaveNewGame rebuild this on the current playerData. ReloadDataGame on its own
		/// does not rebuild it, nor the shop-item manager.
		/// </summary>
		public CPlayerWeaponDataManager weaponDataManager;

		[Tooltip("Pov. Zde se vyplni vsechny configy pre shop items.")]
		[SerializeField]
		public CConfigShopItemBase[] configShopItems;
		public CPlayerShopItemDataManager shopItemDataManager;
		private CPlayerHintDataManager hintDataManager;

        [Tooltip("Pov. Zde se vyplni vsechny configy na enemáky.")]
        [SerializeField]
        private CConfigEnemy[] configEnemies;

		[Space(10)]
		[SerializeField]
		[Tooltip("Pov. Tu budu ulozene data k odmenam za urcity den")]
		private CDayRewards configDayRewards;

		public EGameModeType gameModeType = EGameModeType.Normal;
		public CGameBalancing gameBalancing = new CGameBalancing();

		/// <summary>
		/// Stays null until ReloadDataGame or GetPlayerData fills it. The empty object that
		/// GetPlayerData creates reaches disk only when a save runs.
		/// </summary>
		private CPlayerData playerData = null;
		private CSaveLoadController saveLoadController = new CSaveLoadController();

		private bool isComingGame = false;
		private int selectedGunInGunSelectMenu = 0;

		public bool LastGameResult = false;

		public bool isInGame;

		// Go for showing results panels with banner if true - after rebuilding with animator to unity 5.3
		public bool movePanelsOnBannerFast = false;

		// Set if were waiting for game end to show interestitial ad
		public bool waitForInterestialToShow = false;

		// Selected weapons for game
		public EWeaponId[] selectedWeaponsForGame;

		// Special secret Weapons and shopItems
		[NonSerialized]
		public EWeaponId[] specialWeaponAndShopItems =
			new EWeaponId[]
			{
				EWeaponId.FirstAidKit,
				EWeaponId.Grenade,
				EWeaponId.SniperSwissZFKar
			};

		// --- Properties ---

		public CPlayerWeaponDataManager WeaponDataManager
		{
			get
			{
				// Created on first access from GetPlayerData(), so before Init it wraps a fresh
				// empty CPlayerData. Init later replaces it at the step that rebuilds the
				// managers.
				if (this.weaponDataManager == null)
				{
					this.weaponDataManager = new CPlayerWeaponDataManager(this.GetPlayerData());
				}
				return this.weaponDataManager;
			}
		}

		public CPlayerShopItemDataManager ShopItemDataManager
		{
			get
			{
				if (this.shopItemDataManager == null)
				{
					this.shopItemDataManager = new CPlayerShopItemDataManager(this.GetPlayerData());
				}
				return this.shopItemDataManager;
			}
		}

		public CPlayerHintDataManager HintDataManager
		{
			get
			{
				if (this.hintDataManager == null)
				{
					this.hintDataManager = new CPlayerHintDataManager();
				}
				return this.hintDataManager;
			}
		}

		public CThreadController threadController { get; private set; }
        public CSoundManager soundManager { get; private set; }
        public CGameSettings settings { get; private set; }
        public CGameVersion gameVersion { get; private set; }
        public CAdController adController { get; private set; }
        public CGooglePlayInAppBilling inAppBilling { get; private set; }

        /// <summary>
        /// NonSerialized keeps Unity from storing a value for these public fields. Init assigns
        /// them from sibling components.
        /// </summary>
        [NonSerialized]
        public CGooglePlayServices googlePlayServices;
        [NonSerialized]
        public CFirebaseMessaging firebaseMessaging;
        [NonSerialized]
        public CFirebaseAnalytics firebaseAnalytics;

        /// <summary>
        /// Stored through CPlayerPrefsX under the key hasPLayed, with false passed as the default,
        /// so it survives restarts.
        /// </summary>
        public bool hasPlayed
        {
            get { return CPlayerPrefsX.GetBool("hasPLayed", false); }
            set { CPlayerPrefsX.SetBool("hasPLayed", true); }
        }
        public bool playedInitialTutorial
        {
            get { return CPlayerPrefsX.GetBool("PlayedInitialTutorial", false); }
            set { CPlayerPrefsX.SetBool("PlayedInitialTutorial", value); }
        }
        [SerializeField]
        public CPoolManager poolManager;

        private void Start()
        {
        }

        /// <summary>
        /// Order matters here. The save is loaded before the managers are built on it, gameTesting
        /// is initialised before CGameSettings receives it, and settings exists before the online
        /// refresh callback and the sound manager read it.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            ReloadDataGame();
            // Only logs, so a missing config does not stop the rest of Init.
            InitialAssignmentCheck();

			this.soundManager = this.gameObject.GetComponent<CSoundManager>();
            CAssert.IsAssigned(this.soundManager);

            CNotificationsUT.Inititialize();

            // Init game testing - uses randomnes to choose a X dimension of game
            gameTesting.Init();

            this.settings = new CGameSettings(this.gameTesting);
            this.settings.RefreshLanguage();

            // Rebuilt so both managers wrap the playerData just loaded, replacing any instances
            // created earlier by SaveNewGame or the lazy properties.
            this.weaponDataManager = new CPlayerWeaponDataManager(this.playerData);
            this.shopItemDataManager = new CPlayerShopItemDataManager(this.playerData);

            // Only Android and iPhone switch cross-platform input to touch. The editor and desktop
            // keep the default.
            if (this.IsMobilePlatform())
            {
                Debug.Log("you run on android => input = touch");
                CrossPlatformInputManager.SetPlatform(true);
            }

            // The parser is installed before the refresh below starts. When RefreshInfo invokes
            // its callback, the online settings reload and then the empty finish handler runs.
            CPromoManager.Instance.SetResponseParser(new CLinqPromoResponseParser());
            this.RefreshOnlineSettings(this.OnRefreshOnlineSettingsFinished);

            this.adController = this.gameObject.GetComponent<CAdController>();
            CAssert.IsAssigned(this.adController);

            this.threadController = this.gameObject.GetComponent<CThreadController>();
            CAssert.IsAssigned(this.threadController);
            this.threadController.StartAsyncThread(1);

            this.inAppBilling = this.gameObject.GetComponent<CGooglePlayInAppBilling>();
            CAssert.IsAssigned(this.inAppBilling);


            this.googlePlayServices = this.gameObject.GetComponent<CGooglePlayServices>();
            CAssert.IsAssigned(this.googlePlayServices);

            this.firebaseMessaging = this.gameObject.GetComponent<CFirebaseMessaging>();
            CAssert.IsAssigned(this.firebaseMessaging);

            this.firebaseAnalytics = this.gameObject.GetComponent<CFirebaseAnalytics>();
            CAssert.IsAssigned(this.firebaseAnalytics);

            // Unlike the other components this one is not asserted, so gameVersion is null when
            // the component is absent.
            this.gameVersion = this.gameObject.GetComponent<CGameVersion>();

            this.adController.Init();

            this.soundManager.Init(this);
            this.soundManager.MasterVolume = this.settings.MasterVolume;
            this.soundManager.ResumeAllSounds();

            PrepareInitialDailyNotifications();
        }

        protected override void OnApplicationQuit()
        {
            base.OnApplicationQuit();

            this.soundManager.SetDefaultVolume();
            this.SaveGame();
        }

        /// <summary>
        /// Saves only when the app goes into pause (pauseStatus true). Resuming does nothing here.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            // non - pause
            // pause

            if (pauseStatus)
            {
                this.SaveGame();
                CGoogleAnalyticsZK.Instance.LogOnPauseHit();
            }
        }

        // --- Public ---

        public void SaveNewGame()
        {
            // Discards the current data. Start coins come from CConfigGame and the testing
            // dimension from gameTesting. Each manager is then recreated on the new object and
            // reset before the whole thing is written.
            this.playerData = new CPlayerData();
            this.playerData.coins = (ObscuredInt)CScriptableSingleton<CConfigGame>.Instance.GetStartCoins();
            this.playerData.gameTestingDimension = this.gameTesting.GetGameRandomTestingDimension();

            //Reset also weapon settings
            this.weaponDataManager = new CPlayerWeaponDataManager(this.playerData);
            this.weaponDataManager.ResetGame();

            //Reset also ShopItem settings
            this.shopItemDataManager = new CPlayerShopItemDataManager(this.playerData);
            this.shopItemDataManager.ResetGame();

            this.hintDataManager = new CPlayerHintDataManager();
            this.hintDataManager.ResetData();

            this.saveLoadController.SaveData(this.playerData);
        }

        public void SaveGame()
        {
            // Writes playerData as it stands, so it has to be loaded or created first.
            this.saveLoadController.SaveData(this.playerData);
        }

		public void SaveGame1()
		{
			// Same as SaveGame, but passes the file name "/save1.dat" to SaveData instead of its
			// default.
			this.saveLoadController.SaveData(this.playerData, "/save1.dat");
		}

        public int GetRewardForLevel(int pLevel)
        {
			// Level -2 returns 0 without logging. A level below rows.Length returns that row's
			// __Reward cast to int. Anything at or past the end logs an error and returns 0.
			// Example: with 30 rows, level 5 reads rows[5], and level 30 logs and gives 0.
			if (pLevel == -2)
				return 0;
			else if (pLevel < this.configDayRewards.rows.Length)
				return (int)this.configDayRewards.rows[pLevel].__Reward;

            Debug.LogError("Index out of bounds.... ROW with VALUES doesnt exist in spread sheet!");
            return 0;
        }

		public int GetRewardBonusForLevel(int pLevel)
		{
			// Same index rules as GetRewardForLevel, but returns the row's __Bonus.
			if (pLevel == -2)
				return 0;
			else if (pLevel < this.configDayRewards.rows.Length)
				return this.configDayRewards.rows [pLevel].__Bonus;

			Debug.LogError("Index out of bounds.... ROW with VALUES doesnt exist in spread sheet!");
			return 0;
		}


        public int GetRewardForCurrentLevel()
        {
            return this.GetRewardForLevel(this.GetPlayerData().GetLevel());
        }

		public int GetRewardBonusForCurrentLevel()
		{
			return this.GetRewardBonusForLevel(this.GetPlayerData().GetLevel());
		}

        public CPlayerData GetPlayerData()
        {
            // Created on demand, so callers always get an object. The new object is not saved
            // here.
            if (playerData == null)
            {
                playerData = new CPlayerData();
            }

            return playerData;
        }


        public void LevelIncrement()
        {
            // Each level-up also adds one step to the achievement through googlePlayServices.
            // LevelDecrement does not take it back.
            this.playerData.LevelIncrement();
            this.googlePlayServices.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1);
        }

        public void LevelDecrement()
        {
            this.playerData.LevelDecrement();
        }

        public void SetCoins(int pCoins)
        {
			// Uses playerData directly, unlike GetCoins, so the data must already be loaded.
			this.playerData.coins = (ObscuredInt)pCoins;
        }

		public ObscuredInt GetCoins()
        {
			return this.GetPlayerData().coins;
        }

        public bool IsComingFromGame()
        {
            return this.isComingGame;
        }

        public void SetComingGame(bool pComingFromGame)
        {
            this.isComingGame = pComingFromGame;
            this.isInGame = false;
        }

        public void SetLastGunInGunSelectMenu(int pNumGun)
        {
            this.selectedGunInGunSelectMenu = pNumGun;
        }

        public void OnOpenGunSelectFromMenu()
        {
            // Lets the ad controller show the banner from its update loop, then stops the rate-us
            // effect and shows the banner now.
            this.adController.canShowBannerOnUpdate = true;

            CMainMenuController.Instance.effectsManager.menuRateUsHeroShooting.StopAnimatedUIEffect();

            this.adController.ShowBanner(false, false);

			// The first-pass level-select analytics event is skipped in the FirstChurchTutorial
			// mode.
			if (this.gameModeType != EGameModeType.FirstChurchTutorial)
			{
				CGoogleAnalyticsZK.Instance.firstPassPrefs.SendStartLevelSelectFirstPass();
			}
		}

        public void OnCloseGunSelectToMenu()
        {
            this.adController.canShowBannerOnUpdate = false;

            // The effect restarts after a 0.65 delay. The Instantiated check skips it when the
            // main menu controller no longer exists by then.
            CTimerExtensionsForMonoBehaviour.Timer(this, delegate ()
            {
                if (CMainMenuController.Instantiated)
                {
                    CMainMenuController.Instance.effectsManager.menuRateUsHeroShooting.PlayAnimatedUIEffect();
                }
            }, 0.65f);
        }

        public void OnOpenGunSelectFromGame()
        {
            this.soundManager.StopMusicSM();
        }

        public void OnCloseGunSelectToGame()
        {
            this.adController.HideBanner();
            this.soundManager.StopMusicSM();

            this.soundManager.PlayGameSounds();
        }

        public void OnOpenGameFromGunSelect()
        {
            if (this.adController.IsBannerVisible())
            {
                this.adController.HideBanner();
            }
        }

        public int GetLastGunInGunSelectMenu()
        {
            return this.selectedGunInGunSelectMenu;
        }

        public void ReloadDataGame()
        {
            // A null result means there is no save yet, so a new one is created and written.
            // Otherwise the loaded data replaces playerData without rebuilding the managers.
            CPlayerData t_pd = this.saveLoadController.LoadData();

            if (t_pd == null)
            {
                this.SaveNewGame();
            }
            else
            {
                this.playerData = t_pd;
            }
        }

        public CConfigEnemy GetEnemyConfig(EEnemyType pEnemyType)
        {
            // Linear search that returns the first config with a matching type. When none matches
            // it logs and returns null, so callers must handle null.
            for (int i = 0; i < this.configEnemies.Length; ++i)
            {
                CConfigEnemy t_enemy = this.configEnemies[i];

                if (t_enemy.enemyType == pEnemyType)
                {
                    return t_enemy;
                }
            }

            Debug.LogError("ERROR: CConfigEnemy " + pEnemyType + " not found!");
            return null;
        }

        public void ReloadOnlineSettings()
        {
            this.settings.ReloadOnlineSettings();
        }

        public bool IsMobilePlatform()
        {
            return 
                Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer;
        }

		// --- Private ---

		private CGameTesting gameTesting = new CGameTesting();

		private void RefreshOnlineSettings(Action onFinishedAction = null)
		{
			// Settings reload first, then the optional action runs, both only when RefreshInfo
			// calls back.
			CPromoManager.Instance.RefreshInfo(delegate
			{
				this.settings.ReloadOnlineSettings();

				if (onFinishedAction != null)
					onFinishedAction();
			});
		}

		private void OnRefreshOnlineSettingsFinished()
		{
		}

		private void PrepareInitialDailyNotifications()
		{
			// delay is in hours. The ids become 1024, 1048 and 1072, scheduled 1440, 2880 and 4320
			// minutes ahead, that is one, two and three days from this launch.
			int delay = (24);
			int intId1 = delay + 1000;
			int intId2 = delay * 2 + 1000;
			int intId3 = delay * 3 + 1000;

			// Each launch cancels these three ids and then schedules them again with the same ids.
			CNotificationsUT.CancelNotificationWithId(intId1);
			CNotificationsUT.CancelNotificationWithId(intId2);
			CNotificationsUT.CancelNotificationWithId(intId3);
			
			CNotificationsUT.SetNotificationInMinutes(delay * 60, intId1, CTranslation.Instance.GetText("Notifications.DailyCallHeader"), CTranslation.Instance.GetText("Notifications.DailyCallDesc"), "custom_notification");
			CNotificationsUT.SetNotificationInMinutes(delay * 2 * 60, intId2, CTranslation.Instance.GetText("Notifications.DailyCallHeader"), CTranslation.Instance.GetText("Notifications.DailyCallDesc"), "custom_notification");
			CNotificationsUT.SetNotificationInMinutes(delay * 3 * 60, intId3, CTranslation.Instance.GetText("Notifications.DailyCallHeader"), CTranslation.Instance.GetText("Notifications.DailyCallDesc"), "custom_notification");
		}

        private void InitialAssignmentCheck()
        {
			// Each array is checked for being empty or holding null entries. configDayRewards gets
			// an assignment assert instead.
			this.CheckNullAndSizeOfArray(this.configPlayerWeapon, "configPlayerWeapon");

			this.CheckNullAndSizeOfArray(this.configEnemies, "configEnemies");

			this.CheckNullAndSizeOfArray(this.configShopItems, "configShopItems");

			CAssert.IsAssigned(this.configDayRewards);
        }

		private void CheckNullAndSizeOfArray(UnityEngine.Object[] array, string nameOfArray)
		{
			// An empty array logs once. Otherwise each null entry logs its own error, so two
			// missing slots give two messages. Nothing is thrown either way.
			if (array.Length == 0)
			{
				CDebug.LogError("CZombieKiller -> InitialAssignmentCheck() -> " + nameOfArray + " size is 0");
			}
			else
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == null)
					{
						CDebug.LogError("CZombieKiller -> InitialAssignmentCheck() -> " + nameOfArray + " have null(missing!!!) refference in array");
					}
				}
			}
		}

    }
}
