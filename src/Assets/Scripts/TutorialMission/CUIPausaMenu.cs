/*
 * Pause menu behaviour: resume, open options, or quit the mission. Every time the menu is enabled
 * it reads the current game mode and hides the quit button during the first church tutorial. It
 * shows the button in every other mode.
 */
using UnityEngine;
using SolvoTix;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CUIPausaMenu : SolvoTix.CExtendedMonoBehaviour
    {
        [Tooltip("Refererence to button pause")]
        [SerializeField]
        private Button quitButton;

#region UNITY_CALLS
		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
        {
        }

        /// <summary>
        /// OnEnable runs on every opening, so the quit button always matches the current mode, even
        /// if the mode changes between pauses.
        /// </summary>
        private void OnEnable()
        {
            if(CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
            {
                quitButton.gameObject.SetActive(false);
            }
            else
            {
                quitButton.gameObject.SetActive(true);
            }
        }

        #endregion

        public void button_ResumeGame()
        {
            // Unpauses first and then closes the menu. Once the last menu closes, the manager's
            // OnAllMenusClosed handler also sets the pause off.
            CGameController.Instance.SetPauseGame(false);
            CGameController.Instance.menuManager.CloseCurrentMenu();
        }

        public void button_Options()
        {
            // Opens options on top of the pause menu and tells it that it was opened from the main
            // game.
            CUIOptions menu =  CGameController.Instance.menuManager.OpenMenu(EMenuType.UIOptions,false,true) as CUIOptions;
            menu.SetOptionsMenuTypeMainGame(true);
        }
        
        public void button_QuitMission()
        {
            CGameController.Instance.QuitGame();
        }
    }
}
