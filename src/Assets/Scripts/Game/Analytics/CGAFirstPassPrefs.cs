/*
 * Each public method turns a funnel step into a player-prefs key. Send logs that key to analytics
 * only while its flag is unset, then sets the flag. Steps that take a parameter build a separate
 * key per value, so each day number or gun gets reported on its own first time.
 */
using SolvoTix;

namespace ZombieKiller
{
    // First-pass funnel events: each one is sent once per install, remembered in the player prefs.
    public class CGAFirstPassPrefs
    {
        public void SendStartMainMenuFirstPass() { Send(CPlayerPrefsInfo.C_GA_START_MAIN_MENU); }
        public void SendStartMapFirstPass() { Send(CPlayerPrefsInfo.C_GA_START_MAP); }
        public void SendStartLevelSelectFirstPass() { Send(CPlayerPrefsInfo.C_GA_START_LEVEL_SELECT); }
        /// <summary>
        /// The key is the base constant, the index and the name joined by spaces; gun 2 named
        /// Shotgun gives C_GA_BUY_GUN + " 2 Shotgun".
        /// </summary>
        public void SendBuyGunFirstPass(string pGunName, int pGunIndex) { Send(CPlayerPrefsInfo.C_GA_BUY_GUN + " " + pGunIndex + " " + pGunName); }
        public void SendStartDayFirstPass(int pDay) { Send(CPlayerPrefsInfo.C_GA_START_DAY + " " + pDay); }
        public void SendFirstClickToShootButtonFirstPass() { Send(CPlayerPrefsInfo.C_GA_FIRST_CLICK_TO_SHOOT_BUTTON); }
        public void SendWinDayFirstPass(int pDay) { Send(CPlayerPrefsInfo.C_GA_WIN_DAY + " " + pDay); }
        public void SendStartCutsceneTutorialChurchFirstPass() { Send(CPlayerPrefsInfo.C_GA_START_CUTSCENE_TUTORIAL_CHURCH); }
        public void SendStartTutorialGameChurchFirstPass() { Send(CPlayerPrefsInfo.C_GA_START_TUTORIAL_GAME_CHURCH); }
        public void SendTutorialFirstClickToShootFirstPass() { Send(CPlayerPrefsInfo.C_GA_TUTORIAL_FIRST_CLICK_TO_SHOOT_BUTTON_CHURCH); }
        public void SendTutorialWinChurchFirstPass() { Send(CPlayerPrefsInfo.C_GA_TUTORIAL_WIN_CHURCH); }

        private void Send(string pState)
        {
            // The flag is set before the log call, so a repeat call cannot send twice even if
            // logging throws. No PlayerPrefs.Save happens here.
            if (CPlayerPrefsX.GetBool(pState))
                return;
            CPlayerPrefsX.SetBool(pState, true);
            CSingleton<CGoogleAnalyticsZK>.Instance.LogFirstPass(pState);
        }
    }
}
