/*
 * Level-select map menu whose buttons return to gun select or start the game scene for the
 * player's current day. When the day is past the last available level, it opens a standard popup
 * with a next-update message instead of loading the game.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZombieKiller
{
    public class CUILevelSelectMapMenu : CMenuBaseZK
    {
        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        #region BaseMenu

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        public override bool OnBeforeActivate()
        {
            return base.OnBeforeActivate();
        }

        #endregion BaseMenu

        #region Buttons

        public void button_BackToGunSelect()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)EGameMenuId.MainMenu_GunSelect, true, true);
        }

        /// <summary>
        /// Does nothing unless both the gun select controller and its level controller exist.
        /// </summary>
        public void button_PlayGame()
        {
            if (CSingleton<CMainMenuController>.Instance.gunSelectController != null)
            {
                if (CSingleton<CMainMenuController>.Instance.gunSelectController.levelController != null)
                {
                    int actualDay = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay();
                    int lastLevel = CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelsCount();

                    // The day is one-based and compared with the level count. For example, day 5
                    // with 4 levels gives 4 >= 4 and shows the popup, while day 4 gives 3 < 4 and
                    // plays.
                    if (actualDay - 1 >= lastLevel)
                    {
                        Debug.Log("Day " + actualDay + " is last");
                        ShowBetaMessagePopup();
                    }
                    else
                    {
                        // The first-pass start-of-day event is sent in every mode except the first
                        // church tutorial.
                        if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
                        {
                            CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendStartDayFirstPass(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                        }
                        // The flags and the close-to-game callback run before LoadScene replaces
                        // the menu scene.
                        CSingleton<CZombieKiller>.Instance.hasPlayed = true;
                        CSingleton<CZombieKiller>.Instance.OnCloseGunSelectToGame();

                        SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName);
                    }
                }
            }
        }

        #endregion Buttons


        #region BetaMessage

        private void ShowBetaMessagePopup()
        {
            // Passing false keeps the map open beneath the popup. The cast requires the
            // StandardPopup menu to be a CMenuConfirmDialogZK.
            CMenuConfirmDialogZK popup = (CMenuConfirmDialogZK)manager.OpenMenu((int)EGameMenuId.StandardPopup, false, true);
            string nextUpdateDate = CSingleton<CZombieKiller>.Instance.settings.nextUpdateDate;
            string messageDefault = CSingleton<CTranslation>.Instance.GetText("GunSelect.Message.NextUpdateDefault");
            string messageMain = CSingleton<CTranslation>.Instance.GetText("GunSelect.Message.NextUpdate");

            // The configured next update date is appended when non-empty. Otherwise the default
            // translated text is used.
            popup.InitAsInfo(messageMain + (nextUpdateDate.Length > 0 ? nextUpdateDate : messageDefault));
            popup.InitAsConfirm();
        }

        #endregion BetaMessage
    }
}
