/*
 * Shows three tutorial prompts, for shooting, reloading and aiming, when Init finds a tutorial
 * level on a first run. It then hides each prompt when the player does the matching action. Init
 * must run first, because it sets the flag that the three player callbacks check. Before Init, or
 * when its conditions fail, those callbacks change nothing.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CGameControlTutorial : MonoBehaviour
    {
        [SerializeField] private RectTransform tutorialShot;
        [SerializeField] private RectTransform tutorialReload;
        [SerializeField] private RectTransform tutorialAim;

        private bool tutorialInitialized;

        private void Awake()
        {
        }

        public void Init()
        {
            // The level lookup runs only when the tutorial has not been played and the debug skip
            // flag is off.
            if(!CZombieKiller.Instance.playedInitialTutorial && !CConfigDebug.Instance.dontShowTutorial)
                if (CGameController.Instance.levelController.GetLevelInfo(CZombieKiller.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Tutorial)
                {
                    // Set only here and never cleared in this class.
                    tutorialInitialized = true;
                    EnableTutorialComponents();
                }
        }

        public void PlayerShot()
        {
            if (tutorialInitialized)
            {
                tutorialShot.gameObject.SetActive(false);
            }
        }

        public void PlayerReloadedGun()
        {
            if (tutorialInitialized)
            {
                tutorialReload.gameObject.SetActive(false);
            }
        }

        public void PlayerMovedInAimZone()
        {
            if (tutorialInitialized)
            {
                tutorialAim.gameObject.SetActive(false);
            }
        }

        private void EnableTutorialComponents()
        {
            tutorialShot.gameObject.SetActive(true);
            tutorialReload.gameObject.SetActive(true);
            tutorialAim.gameObject.SetActive(true);
        }
    }
}
