/*
 * Runs the menu stack during gameplay. Escape either closes the top menu or popup, or pauses the
 * game and opens the pause menu. Init hooks the options menu to reapply quality, sensitivity and
 * map lights, and subscribes to the all-menus-closed event to unpause. The game therefore stays
 * paused exactly as long as some menu remains open. Start gives the base manager the analytics
 * screen-hit sender.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CMainGameMenuManager : CMenuManagerZK
    {
#region ATTRIBUTES

        // ---------------------------------------------------------------------
        // PREFABS
        // ---------------------------------------------------------------------

        [Tooltip("Prefab na options menu.")]
        [SerializeField]
        private CMenuBaseZK optionsPrefab;

        #endregion



#region UNITY_CALLS
		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
        {
        }

        private void Start()
        {
            // Passes the analytics singleton's SendScreenHit method to the base manager to use as
            // its screen-hit callback.
            SetGoogleAnalytics(CSingleton<CGoogleAnalyticsZK>.Instance.SendScreenHit);
        }

        #endregion

        /// <summary>
        /// Runs from the OnAllMenusClosed subscription in Init, so closing the last menu resumes
        /// play.
        /// </summary>
        public void ReturnToGameFromPausa()
        {
            CSingleton<CGameController>.Instance.SetPauseGame(false);
        }

        public void OnSetKeyEscape()
        {
            // With a menu or popup open, Escape only steps back one level and the pause state is
            // left alone. Unpausing happens later through OnAllMenusClosed.
            if (IsActive || IsPopupsActive)
            {
                CloseCurrentMenu();
            }
            else
            {
                // Pauses before opening the pause menu, the same order button_Pausa in CUIMainGame
                // uses.
                CSingleton<CGameController>.Instance.SetPauseGame(true);
                OpenMenu(EMenuType.UIPausaMenu, true, true);
            }
        }


        public override void Init()
        {
            // Base Init runs first so the menu data is set up before callbacks are attached to it.
            base.Init();
            SetMenuCallbacks(EMenuType.UIOptions, null, null, ApplyOptionsSettings, null);
            OnAllMenusClosed += ReturnToGameFromPausa;
        }

        private void ApplyOptionsSettings()
        {
            CSingleton<CGameController>.Instance.playerController.ApplyQualitySettings();
            CSingleton<CGameController>.Instance.ApplySensitivity();
            // Map lights are turned on only when the saved quality setting equals 2 and are turned
            // off for every other value.
            CSingleton<CGameController>.Instance.mapController.ActivateMapLights(CSingleton<CZombieKiller>.Instance.settings.Quality == 2);
        }

    }
}
