/*
 * Mission evaluation screen. During play, other code adds shots, hits, headshots and zombie
 * rewards and sets the day reward and the win flag. RefreshMenu, called from the menu's
 * OnBeforeActivate when calculateRewards is set, derives the headshot, health and day bonuses and
 * their total. It then animates each figure from zero and enables the double-coins button. The
 * continue button unlocks when the total animation ends. MultiplyTotalReward and
 * RefreshTotalRewardText can then scale the total and replay it. SetContinue banks whatever total
 * is current and advances the level only after a win outside the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;
using ZombieKiller;
using CodeStage.AntiCheat.ObscuredTypes;

namespace ZombieKiller
{
    public class CEvaluationController : MonoBehaviour
    {
        [Tooltip("Povinne. Reference na header text.")]
        [SerializeField]
        private Text headerText;

        [SerializeField]
        [Tooltip("Povinne. Reference na celkový reward text.")]
        private Text textTotalReward;

        [SerializeField]
        private Text textHeadshots;

        [SerializeField]
        private Text textHealth;

		[SerializeField]
		private Text textRewardZombie;

		[SerializeField]
		private Text textRewardHeadshots;

        [SerializeField]
        private Text textRewardHealth;

		[SerializeField]
		private Text textRewardDay;

        [Tooltip("Povinne. Reference na button continue.")]
        [SerializeField]
        private GameObject buttonContinue;

        [SerializeField]
        [Tooltip("Povinne. Reference on double coin button controller.")]
        private CDoubleCoinsRewardedAdButton buttonDoubleCoins;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rewardZombie = 0;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rewardHeadshots = 0;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rewardHealth = 0;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rewardDay = 0;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalReward = 0;

        private int numberOfShots;
        private int numberOfHits;
        private int numberOfHeadshots;
        /// <summary>
        /// Shown in place of a bonus whose threshold was missed.
        /// </summary>
        private const string TEXT_NO = "0";
        private const float ANIM_TIME = 1f;

        private bool isWin;
        /// <summary>
        /// While false, RefreshMenu does nothing, including not initialising the double-coins
        /// button.
        /// </summary>
        public bool calculateRewards = false;

        #region UNITY_CALLS

        private void Awake()
        {
            CAssert.AutoCheck<CEvaluationController>(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
        }

        private void OnDestroy()
        {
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
                // Order matters: RefreshText animates toward the values computed here, and the
                // double-coins button is initialised only after the total exists.
                CalculateRewards();
                RefreshText();
                //enable coins doubler button
                buttonDoubleCoins.Init();
            }
        }

        #region EVENT_CALLBACKS


        public void SetContinue()
        {
            // Banks the current total, including any multiplication already applied by
            // MultiplyTotalReward.
            CCoinsController.AddCoinsToBank(totalReward);

            //ONLY IN CASE OF WIN 
            if (isWin && CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
            {
                CSingleton<CZombieKiller>.Instance.LevelIncrement();
                CSingleton<CGoogleAnalyticsZK>.Instance.LogGBDayMoney(CSingleton<CZombieKiller>.Instance.GetCoins() + totalReward, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
            }
        }

        public void AddShotsStat(int pValue = 1)
        {
            // The default of 1 counts a single shot. Larger values add several shots in one call.
            numberOfShots += pValue;
        }

        public void AddHitsStat()
        {
            numberOfHits ++;
        }

        public void AddZombieRewardStat(int pValue)
        {
            rewardZombie += pValue;
        }

        public void InitRewardDay(int pRewardDay)
        {
            // Holds the base value only. CalculateRewards uses it first for the health bonus and
            // then adds the level bonus on a win.
            rewardDay = pRewardDay;
        }

        public void AddHeadshotsStat()
        {
            numberOfHeadshots ++;
        }

        public void SetWin(bool pIsWin)
        {
            isWin = pIsWin;
        }

        public void RefreshTotalRewardText()
        {
            // Animate total reward
            CMenuEffect.AnimateNumber(textTotalReward, 0, totalReward, ANIM_TIME,OnCompleteAnimationText);
        }

        /// <summary>
        /// multiply total reward in evaluationController
        /// </summary>
        /// <param name="multiplyReward"></param>
        public void MultiplyTotalReward(int multiplyReward)
        {
            // Replaces the total in place. Call RefreshTotalRewardText afterwards to animate the
            // new figure, and call this before SetContinue so the multiplied amount is banked.
            totalReward *= multiplyReward;
        }

        #endregion

        private void OnLanguageChanged(CTranslation pTranslationText)
        {
            // Rebuilds the translated header and labels and replays the animations. Rewards are
            // not recalculated.
            RefreshText();
        }

        private void RefreshText()
        {
            if (isWin)
            {
                headerText.text = CSingleton<CTranslation>.Instance.GetText("EvalutionMenu.Win");
            }
            else
            {
                headerText.text = CSingleton<CTranslation>.Instance.GetText("EvalutionMenu.Lose");
            }

            // Animate reward zombie
            CMenuEffect.AnimateNumber(textRewardZombie, 0, rewardZombie, ANIM_TIME);


            float headshotsPercentage = GetHeadshotsPercentage();
            // Uses the same 50 percent threshold as CalculateRewards, so a bonus shows as 0
            // exactly when it was zeroed there.
            bool headshotsSuccesful = headshotsPercentage >= 50f;


			// Animate headshots
            string headshots = CSingleton<CTranslation>.Instance.GetText("EvalutionMenu.Headshots");
            CMenuEffect.AnimateNumberInText(textHeadshots,  headshots+" (",  "%)", 0, (int)headshotsPercentage, ANIM_TIME);
            if(headshotsSuccesful)
            {
                // Animate reward headshots
                CMenuEffect.AnimateNumber(textRewardHeadshots, 0, rewardHeadshots, ANIM_TIME);
            }
            else
            {
                textRewardHeadshots.text = TEXT_NO;
            }


            // Health is cast to int and clamped at 0 for display only. CalculateRewards uses the
            // unclamped value.
            float health = Mathf.Max((int)CGameController.Instance.playerController.health, 0);
            bool healthSuccesful = health >= 50f;

            // Animate health
            string healthText = CSingleton<CTranslation>.Instance.GetText("EvalutionMenu.Health");
            CMenuEffect.AnimateNumberInText(textHealth, healthText + " (", "%)",  0, (int)health, ANIM_TIME);
            if(healthSuccesful)
            {
                // Animate reward health
                CMenuEffect.AnimateNumber(textRewardHealth, 0, rewardHealth, ANIM_TIME);
            }
            else
            {
                textRewardHealth.text = TEXT_NO;
            }


            // Animate day in a Row
            CMenuEffect.AnimateNumber(textRewardDay, 0, rewardDay, ANIM_TIME);

            // Animate total reward
            RefreshTotalRewardText();

        }

        /// <summary>
        /// Spocita reward textvy v zavislosti na ziskanych hodnotach
        /// </summary>
        private void CalculateRewards()
        {

            //HEADSHOTS
            rewardHeadshots = (int)((int)rewardZombie * (GetHeadshotsPercentage()/100f));
            // Example: 6 headshots in 10 hits give 60 percent; with rewardZombie 100 this is 60,
            // then 30 after halving. Below 50 percent it becomes 0.
            rewardHeadshots = (int)rewardHeadshots / 2;
            if(GetHeadshotsPercentage() < 50)
            {
                rewardHeadshots = (ObscuredInt)0;
            }

            //HEALTH
            rewardHealth = ((int)CGameController.Instance.playerController.health/10*((int)rewardDay/10)); //aby zmizlo po roku a bolo to urcite pod 10 procent
            rewardHealth = (ObscuredInt)((int)rewardHealth / 2);
            // Health under 50 cancels the health bonus regardless of the day value.
            if ((int)CGameController.Instance.playerController.health < 50)
            {
                rewardHealth = (ObscuredInt)0;
            }

            //Day
            int reward = CSingleton<CZombieKiller>.Instance.GetRewardBonusForCurrentLevel();
            // On a loss the day reward is cleared to 0. Example: a base of 200 plus a level bonus
            // of 50 gives 250 on a win.
            rewardDay = isWin ? (int)rewardDay + reward : 0;

            //Total Reward
            totalReward = (int)rewardZombie + (int)rewardHeadshots + (int)rewardHealth + (int)rewardDay;
        }

        private float GetHeadshotsPercentage()
        {
            // Dividing by at least 1 avoids division by zero: with no hits the result is 0.
            // Example: 3 headshots in 4 hits give 300 / 4 = 75.
            return (numberOfHeadshots*100) / (float)Mathf.Max(numberOfHits, 1);
        }

        #region COROUTINES

        /// <summary>
        /// Fires when the total-reward animation ends. Calling RefreshTotalRewardText again replays
        /// the animation and fires this callback again.
        /// </summary>
        private void OnCompleteAnimationText()
        {
            buttonContinue.GetComponent<Button>().interactable = true;
        }
        #endregion
    }
}
