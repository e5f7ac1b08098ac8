/*
 * Runs a one-time startup sequence from the first Update. It resets the time scale and refreshes
 * the language through a throwaway CGameSettings. Then, through two chained Timer calls, it
 * creates the CZombieKiller singleton, shows half progress and calls LoadScene. LoadScene either
 * shows the new-version panel, whose button opens the store page, or loads the tutorial or main
 * menu scene asynchronously while the progress text fills the remaining half.
 */
using SolvoTix;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ZombieKiller {
    public class CGameLoading : CExtendedMonoBehaviour {

        [UnityEngine.Tooltip("Refference to downdload new version. Povinne.")]
        [UnityEngine.SerializeField]
        private GameObject newVersionDowndload;
        [SerializeField, Tooltip("Povine. Reference na procenta u loadingu.")]
        private Text progressInfo;
        private bool downdloadNewVersion;
        private CGameSettings gameSettings;
        /// <summary>
        /// Fraction of the progress text reached once initialization is done; scene loading fills
        /// the range from here up to 1.
        /// </summary>
        private const float percentLoadInfo = 0.5f;
        #region Mono
        private void Awake() {
        }

        /// <summary>
        /// Makes OnFirstUpdate run only once, on the first frame rather than in Awake.
        /// </summary>
        private bool firstCallUpdate;
        private void Update() {
            if (!firstCallUpdate) {
                OnFirstUpdate();
                firstCallUpdate = true;
            }
        }
        #endregion

        #region Downdload new version
        public void button_DowndloadNewVersion() {
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }
        #endregion

        #region Downdload Button Region
        private void OnFirstUpdate() {
            Time.timeScale = 1;
            //init values 
            gameSettings = new CGameSettings(null);
            gameSettings.RefreshLanguage();
            gameSettings = null;
            Timer(() => {
                CSingleton<CZombieKiller>.CreateInstance();
                SetProgress(percentLoadInfo);
                Timer(LoadScene, 0.1f);
            }, 0.1f);
        }

        private void LoadScene() {
            // Compares the running version against the minimum from settings. This needs the
            // singleton created in the first Timer callback, so LoadScene must run after it.
            downdloadNewVersion = !CSingleton<CZombieKiller>.Instance.gameVersion.IsVersionActual(CSingleton<CZombieKiller>.Instance.settings.MinimalGameVersion);
            if (downdloadNewVersion) {
                GetNewVersion();
            } else {
                // The tutorial is chosen only when it has not been played and the player is on day
                // 1 or earlier; every other case marks it played and opens the main menu.
                if (!CSingleton<CZombieKiller>.Instance.playedInitialTutorial && CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() <= 1) {
                    CSingleton<CZombieKiller>.Instance.playedInitialTutorial = false;
                    CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.FirstChurchTutorial;
                    StartCoroutine(LoadGameScene(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName));
                } else {
                    CSingleton<CZombieKiller>.Instance.playedInitialTutorial = true;
                    CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.Normal;
                    StartCoroutine(LoadGameScene(CScriptableSingleton<CConfigGame>.Instance.mainMenuSceneName));
                }
            }
        }

        private IEnumerator LoadGameScene(string loadedSceneName) {
            AsyncOperation sceneLoad = SceneManager.LoadSceneAsync(loadedSceneName);
            while (!sceneLoad.isDone) {
                // Scene progress is halved and added to 0.5, so a load progress of 0.6 shows 0.5 +
                // 0.3, which is 80%.
                float progressOnlyLoadScene = sceneLoad.progress / 2f;
                SetProgress(percentLoadInfo + (progressOnlyLoadScene));
                yield return null;
            }
        }

        private void GetNewVersion() {
            newVersionDowndload.SetActive(true);
        }

        private void SetProgress(float pProgress) {
            progressInfo.text = Mathf.RoundToInt((pProgress * 100)) + "%";
        }
        #endregion
    }
}
