/*
 * Results screen for a bonus round. The reward is the number of zombies killed times the
 * per-zombie bonus reward set for the current level. Nothing is calculated unless calculateRewards
 * is set; the menu's OnBeforeActivate triggers RefreshMenu. The figures animate up from zero, and
 * the continue button becomes interactable when the total finishes animating. Continue banks the
 * reward, advances the level outside the first church tutorial, and quits the game. A language
 * change replays the animations without recalculating.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;
using ZombieKiller;
using CodeStage.AntiCheat.ObscuredTypes;

namespace ZombieKiller
{
    public class CEvaluationBonusController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Povinne. Reference na celkový reward text.")]
		private Text textTotalReward;

		[SerializeField]
		private Text textZombiesKilled;

		[SerializeField]
		[Tooltip("Povinne. Reference na button continue.")]
        private GameObject buttonContinue;


        /// <summary>
        /// Holds the amount banked by button_Continue. It is an ObscuredInt, like zombiesReward.
        /// </summary>
        private ObscuredInt totalReward = 0;

        private ObscuredInt zombiesReward = 0;

        private int numberOfZombiesKilled = 0;

        /// <summary>
        /// Duration passed to every number animation here, so both counters finish together.
        /// </summary>
        private const float ANIM_TIME = 1f;
        /// <summary>
        /// Set from outside. While false, RefreshMenu leaves the previous values and texts
        /// untouched.
        /// </summary>
        public bool calculateRewards = false;

        #region UNITY_CALLS

        private void Awake()
        {
            CAssert.AutoCheck<CEvaluationBonusController>(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
            // Subscribed in Awake and removed in OnDestroy so that a destroyed controller is not
            // called on later language changes.
            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
        }

        private void OnDestroy()
        {
            // Unsubscribes only while the translation singleton still exists.
            if (!CSingleton<CTranslation>.IsNull)
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
            }
        }
        #endregion

        public void RefreshMenu()
        {
            if (calculateRewards)
            {
                // Rewards are calculated before the texts are built, because RefreshText animates
                // toward the stored values.
                CalculateRewards();
                RefreshText();
            }
        }

        #region EVENT_CALLBACKS


        public void button_Continue()
        {
            // Banks the total before the level is incremented and the game is quit.
            CCoinsController.AddCoinsToBank(totalReward);

            if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
            {
                CSingleton<CZombieKiller>.Instance.LevelIncrement();
                CSingleton<CGoogleAnalyticsZK>.Instance.LogGBDayMoney(CSingleton<CZombieKiller>.Instance.GetCoins() + totalReward, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
            }

            CGameController.Instance.QuitGame();
        }

        private void OnLanguageChanged(CTranslation pTranslationText)
        {
            RefreshText();
        }

        #endregion

        private void RefreshText()
        {

			// The kill counter has no completion callback. Only the total-reward animation unlocks
			// the continue button.
			CMenuEffect.AnimateNumber(textZombiesKilled, 0, numberOfZombiesKilled, ANIM_TIME);

            // Animate total reward
            CMenuEffect.AnimateNumber(textTotalReward, 0, totalReward, ANIM_TIME,OnCompleteAnimationText);
        }

        /// <summary>
        /// Spocita reward textvy v zavislosti na ziskanych hodnotach
        /// </summary>
        private void CalculateRewards()
        {

            // Reads the kill count from the wave controller at the moment the menu opens.
            numberOfZombiesKilled = CGameController.Instance.enemyWaveController.enemyKilled;

            var levelIndex = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
            var reward = CGameController.Instance.levelController.GetLevelInfo(levelIndex).configLevel.GetRewardOneZombieInBonus();
            // For example, 12 kills at a per-zombie bonus reward of 5 give zombiesReward 60, which
            // also becomes totalReward.
            zombiesReward = numberOfZombiesKilled * reward;
            totalReward = zombiesReward;
        }

        #region COROUTINES

        /// <summary>
        /// Completion callback of the total-reward animation. It lets the player continue only once
        /// the final number is shown.
        /// </summary>
        private void OnCompleteAnimationText()
        {
            buttonContinue.GetComponent<Button>().interactable = true;
        }
        #endregion
    }
}
