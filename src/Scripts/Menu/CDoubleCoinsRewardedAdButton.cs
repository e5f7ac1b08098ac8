/*
 * Offers a rewarded video after a level that multiplies the level's total coin reward. Init
 * decides whether the button appears. A click subscribes to the ad controller's rewarded-video
 * events and shows the video. The callbacks, filtered to this video source, either apply the
 * multiplier and hide the button or allow polling again. While polling is allowed, Update makes a
 * visible but disabled button clickable again once a video is available.
 */
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CDoubleCoinsRewardedAdButton : MonoBehaviour
    {
        #region standard Unity methods

        private void Awake ()
        {
            CAssert.IsAssigned(highlight);
            CAssert.IsAssigned(doubleCoinsButton);
        }

        private void Update()
        {
            // The check runs only on every 20th frame. canCheckInteractability starts false and
            // becomes true only after a video closes or fails.
            if (Time.frameCount % 20 == 0 &&
                canCheckInteractability &&
                IsActivated() &&
                !IsInteractable() &&
                CSingleton<CZombieKiller>.Instance.adController.IsRewardedVideoAvailable())
            {
                ButtonInteractable();
            }
        }
		#endregion

        #region public methods
        public void Init()
        {
            ButtonNonInteractable();
            ActivateButton(false);

            // The chance is a percentage: Random.Range(1, 101) on ints gives 1 to 100, so with
            // chanceToMultiplyCoins at 30 the button shows on rolls 1 to 30. A video must also be
            // available and the current level must be Normal.
            if (CSingleton<CZombieKiller>.Instance.adController.IsRewardedVideoAvailable() && 
                CSingleton<CZombieKiller>.Instance.settings.chanceToMultiplyCoins >= Random.Range(1, 101) &&
                CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Normal)
            {
                ActivateButton(true);
                ButtonInteractable();

                buttonInitialized = false;
            }
        }

        public void OnClickDoubleCoins()
        {
            canCheckInteractability = false;

            // Handlers are attached before the video is requested so no callback from this showing
            // is missed, and the button is disabled at once to block a second click.
            RegisterToRewardedAdEvents();
            ButtonNonInteractable();
            
            CSingleton<CZombieKiller>.Instance.adController.ShowRewardedVideo(RewardedVideoSource.DoubleCoinsVideo);
        }
        #endregion
        
        #region private methods
        private void RegisterToRewardedAdEvents()
        {
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoClosed += OnRewardVideoClosed;
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoFailed += OnRewardVideoFailed;
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoRewarded += OnRewardVideoRewarded;
        }

        private void ReleaseRewardedAdEvents()
        {
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoClosed -= OnRewardVideoClosed;
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoFailed -= OnRewardVideoFailed;
            CSingleton<CZombieKiller>.Instance.adController.adMobRewarded.OnRewardVideoRewarded -= OnRewardVideoRewarded;
        }

        private void OnRewardVideoRewarded(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
        {
            // The ad controller's events fire for every video source, so each handler ignores all
            // sources but the double-coins video.
            if (source != RewardedVideoSource.DoubleCoinsVideo) return;

            canCheckInteractability = false;

            ActivateButton(false);
            // Multiplies the reward held by the evaluation screen by multiplyCoins, then redraws
            // its text.
            CSingleton<CGameController>.Instance.hud.evaluationController.MultiplyTotalReward(multiplyCoins);
            CSingleton<CGameController>.Instance.hud.evaluationController.RefreshTotalRewardText();
            ReleaseRewardedAdEvents();
        }

        private void OnRewardVideoClosed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
        {
            if (source != RewardedVideoSource.DoubleCoinsVideo) return;

            // Closing or failing without a reward lets Update restore the button once another
            // video is available.
            canCheckInteractability = true;
            ReleaseRewardedAdEvents();
        }

        private void OnRewardVideoFailed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
        {
            if (source != RewardedVideoSource.DoubleCoinsVideo) return;

            canCheckInteractability = true;
            ReleaseRewardedAdEvents();
        }

        private void ActivateButton(bool activate)
        {
            doubleCoinsButton.gameObject.SetActive(activate);
        }

        public bool IsActivated()
        {
            return doubleCoinsButton.gameObject.activeInHierarchy;
        }

        public bool IsInteractable()
        {
            return doubleCoinsButton.interactable;
        }

        private void ButtonNonInteractable()
        {
            // Returns early when the button is already disabled, so repeated calls leave the pulse
            // alone; the pulse runs only while the button is clickable.
            if (!doubleCoinsButton.IsInteractable()) return;

            doubleCoinsButton.interactable = false;
            if (highlight.ActivatedPulse())
            {
                highlight.StopPulseInstant();
            }
        }

        private void ButtonInteractable()
        {
            if (doubleCoinsButton.IsInteractable()) return;

            doubleCoinsButton.interactable = true;
            if (!highlight.ActivatedPulse())
            {
                highlight.StartPulse();
            }
        }
        #endregion

        #region variable declaration

        [SerializeField]
        [Tooltip("Povinné! Button, on which this component is")]    
        private Button doubleCoinsButton;
        [Tooltip("Povinné! Pulse highlight with scale, component on button")]
        [SerializeField]
        private CScaleAnimationComponent highlight;

        private bool buttonInitialized = false;
        private bool canCheckInteractability = false;

        [System.NonSerialized]
        public ObscuredInt multiplyCoins = 2;
        #endregion

    }
}
