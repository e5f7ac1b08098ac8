/*
 * Gun-select menu screen. Its buttons open other menus through the main menu controller, change
 * the level, or start the free-money ad. On enable, and when the app resumes from pause, it asks
 * the promo manager whether an app install has finished. If so, it opens an install-reward popup
 * one second later. Opening the menu requests tutorial hints chosen by the player's day, and
 * activation refreshes the shop button first.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CUIGunSelectorMenu : CMenuBaseZK
    {

        #region Private Fields
        [SerializeField]
        private CFreeMoneyRewardedAdButton freeMoneyRewardedAdButton;
        [SerializeField]
        private CShopMenuButton shopButton;
        #endregion

        #region Unity


        private void Awake()
        {
            CAssert.AutoCheck<CUIGunSelectorMenu>(this);
        }

        private void OnEnable()
        {
            if(CSingleton<CMainMenuController>.Instance.promoManager.CheckAppInstallFinished() == true)
            {
                this.Timer(ShowRewardMenu, 1.0f);
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // A pauseStatus of false means the app is resuming; the same check and delay as in
            // OnEnable apply.
            if(pauseStatus == false && CSingleton<CMainMenuController>.Instance.promoManager.CheckAppInstallFinished() == true)
            {
                this.Timer(ShowRewardMenu, 1.0f);
            }
        }


        #endregion

        protected override void OnOpen()
        {
            base.OnOpen();

            TryShowHints();
        }

        public override bool OnBeforeActivate()
        {
            // Refreshed before base.OnBeforeActivate, whose result becomes the return value.
            shopButton.RefreshButton();

            return base.OnBeforeActivate();
        }

        #region Public Methods

        /// <summary>
        /// Open level select map menu.
        /// </summary>
        public void button_LevelSelectMapButton()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu(EMenuId.ZKSelectLevelMap, true, true);
            CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendStartMapFirstPass();
        }

        /// <summary>
        /// Back to main menu.
        /// </summary>
        public void button_BackToMainMenu()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu(EMenuId.ZKMainMenu, true, true);
            CSingleton<CZombieKiller>.Instance.OnCloseGunSelectToMenu();
        }

        /// <summary>
        /// Close this menu.
        /// </summary>
        public void button_CloseActualMenu()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentMenu();
        }

        /// <summary>
        /// Open buy menu.
        /// </summary>
        public void button_BuyMenu()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu(EMenuId.ZKBuyMenu, false, true);
        }

        public void button_ShopMenu()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu(EMenuId.ZKShop, true, true);
        }

        /// <summary>
        /// After the level changes, the gun-select controller is refreshed so its views match the
        /// new level; LevelDown does the same.
        /// </summary>
        public void button_LevelUp()
        {
            CSingleton<CZombieKiller>.Instance.LevelIncrement();
            CSingleton<CMainMenuController>.Instance.gunSelectController.Refresh();
        }

        public void button_LevelDown()
        {
            CSingleton<CZombieKiller>.Instance.LevelDecrement();
            CSingleton<CMainMenuController>.Instance.gunSelectController.Refresh();
        }

        public void button_Money()
        {
        }

        /// <summary>
        /// Subscribes AddInstalledGameReward to the popup's OnMenuClose, so the coins and the
        /// effect arrive only after the player closes the popup.
        /// </summary>
        public void ShowRewardMenu()
        {
            CMenuBase menu = CSingleton<CMainMenuController>.Instance.menuManager.OpenPopup(EMenuId.ZKInstallReward, false, true);
            menu.OnMenuClose += AddInstalledGameReward;
        }

        /// <summary>
        /// Adds the config's install-reward coin amount, tagged as ETypeOfAddCoins.InstallGame,
        /// then plays the install effect.
        /// </summary>
        private void AddInstalledGameReward()
        {
            CGunSelectController controller = CSingleton<CMainMenuController>.Instance.gunSelectController;
            controller.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetInstallRewardCoin(), ETypeOfAddCoins.InstallGame);
            CSingleton<CMainMenuController>.Instance.effectsManager.InstallRewardEffect();
        }

        public void button_FreeMoney()
        {
            freeMoneyRewardedAdButton.OnClickFreeMoneyButton();
        }

        #endregion
        /// <summary>
        /// Hint 1 is always requested, and hint 3 only if no hint is active afterwards. The day
        /// checks then stack: day 2 adds hint 4, day 11 and later adds hint 5, and the config's
        /// shop-visible day and later adds hint 6. For example, on day 12 with that config day set
        /// to 5, both hint 5 and hint 6 are requested.
        /// </summary>
        private void TryShowHints()
        {
            CHintManager hintManager = CSingleton<CMainMenuController>.Instance.hintManager;
            hintManager.SetActiveHint(1);  // Gun Select

            if (!hintManager.isAnyHintActive)  //If hint is active, no need to turn on another hint
                hintManager.SetActiveHint(3);//Level Select


            if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() == 2)
                CSingleton<CMainMenuController>.Instance.hintManager.SetActiveHint(4);  // Gun weapon tab

            if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() >= 11)
                CSingleton<CMainMenuController>.Instance.hintManager.SetActiveHint(5);  // Gun select week or month

            if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() >= CScriptableSingleton<CConfigGame>.Instance.GetDaySinceShopButtonVisible())
                CSingleton<CMainMenuController>.Instance.hintManager.SetActiveHint(6);
        }
    }
}
