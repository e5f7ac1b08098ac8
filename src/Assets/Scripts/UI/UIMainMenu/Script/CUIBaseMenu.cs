/*
 * Main-menu button handlers, each of which goes to the menu manager, the promo manager or an
 * external URL.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CUIBaseMenu : CMenuBaseZK
    {
        /// <summary>
        /// Opens gun select with true as the second argument, then tells the game that gun select
        /// was opened from the menu.
        /// </summary>
        public void button_StartGameButton()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)ECZombieKiller.UIAreaMenuName.GunSelect, true);
            CSingleton<CZombieKiller>.Instance.OnOpenGunSelectFromMenu();
        }

        public void button_MultiplayerButton()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)ECZombieKiller.UIAreaMenuName.Multiplayer);
        }

        /// <summary>
        /// The returned menu is cast to CUIOptions, so the Options entry must open that type; false
        /// is then passed to SetOptionsMenuTypeMainGame.
        /// </summary>
        public void button_OptionsButton()
        {
            ((CUIOptions)CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)ECZombieKiller.UIAreaMenuName.Options)).SetOptionsMenuTypeMainGame(false);
        }

        /// <summary>
        /// Uses the promo manager's more-games value when it is not empty, and a fixed fallback URL
        /// otherwise.
        /// </summary>
        public void button_MoreGamesButton()
        {
            if (CSingleton<CPromoManager>.Instance.MoreGamesAppInfo.Length > 0)
            {
                Application.OpenURL(CSingleton<CPromoManager>.Instance.MoreGamesAppInfo);
            }
            else
            {
                Application.OpenURL("https://moregames.example/cf-moregames");
            }
        }

        /// <summary>
        /// Opens the popup first, then has the promo manager load its values.
        /// </summary>
        public void button_ShowPromoButton() {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenPopup((int)ECZombieKiller.UIPopupMenuWindowName.Promo);
			CSingleton<CMainMenuController>.Instance.promoManager.LoadPromoInfoValues();
        }


        public void button_CloseActualMenu()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentMenu();
        }

        public void ShowRateMenu() {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenPopup((int)ECZombieKiller.UIPopupMenuWindowName.RateUs);
            CSingleton<CGoogleAnalyticsZK>.Instance.LogRateUsDialogOpen("ShowRateMenu");
        }

        /// <summary>
        /// Closes whatever menu is current, the same as the generic close button.
        /// </summary>
        public void button_CloseRateMenu() {
            button_CloseActualMenu();
        }

        /// <summary>
        /// Opens the store page URL supplied by CSolvoTix.
        /// </summary>
        public void button_RateUs() {
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }
    }
}
