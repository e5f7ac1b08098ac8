/*
 * Offers a gun select button that plays a rewarded video for coins, limited to a number of views
 * per day. Update polls every 60th frame and makes the button clickable only while today's count
 * is below settings.maxDayRewardedVideo and the ad controller reports a video ready. A click
 * subscribes to the shared rewarded-ad events, shows the video and disables the button. The
 * handlers ignore other ad sources, count and pay on reward, save, and unsubscribe. The count is
 * stored as "1|time|count" under one key, and Awake drops a save written on an earlier day.
 */
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{

    public class CFreeMoneyRewardedAdButton : MonoBehaviour
    {
        /// <summary>
        /// Coin amount paid for one video, set in OnEnable rather than from the inspector and held
        /// as an anti-cheat ObscuredInt.
        /// </summary>
        [NonSerialized]
        public ObscuredInt currentReward;
        [SerializeField]
        private Text textReward;
        [Tooltip("Povinné! Button, on which this component is"), SerializeField]
        private Button freeMoneyButton;
        [Tooltip("Povinné! Pulse highlight with scale, component on button"), SerializeField]
        private CScaleAnimationComponent highlight;
        /// <summary>
        /// Videos rewarded today; stays 0 when no save exists or the save was from another day.
        /// </summary>
        private int numberOfViewedAds;
        private const string SAVE_NAME_GUNSELECT_REWARDED_ADS = "gunSelectRewAds";

        #region Unity callbacks

        private void Awake()
        {
            CAssert.IsAssigned(freeMoneyButton);
            CAssert.IsAssigned(highlight);

            // Starts disabled so the button becomes clickable only after Update finds a video.
            WannaDeactivate();
            if (CPlayerPrefsX.HasKey(SAVE_NAME_GUNSELECT_REWARDED_ADS))
            {
                // CheckSave may delete the key, and in that case LoadNumberOfViewedShopAds falls
                // back to zero.
                CheckSave();
                LoadNumberOfViewedShopAds();
            }
        }

        private void Update()
        {
            // Polls once every 60 frames, about once a second at 60 fps, rather than every frame.
            if (Time.frameCount % (60) == 0)
            {
                if (CanCheckRewardedButton())
                {
                    if (numberOfViewedAds < CSingleton<CZombieKiller>.Instance.settings.maxDayRewardedVideo)
                    {
                        if (CSingleton<CZombieKiller>.Instance.adController.IsRewardedVideoAvailable())
                        {
                            WannaActivate();
                        }
                        else
                        {
                            WannaDeactivate();
                        }
                    }
                    else
                    {
                        WannaDeactivate();
                    }
                }
            }
        }

        private void OnEnable()
        {
            // Read on each enable; OnRewardVideoRewarded pays this same value, so the shown and
            // paid amounts match.
            currentReward = CScriptableSingleton<CConfigGame>.Instance.GetFreeVideoReward();
            AssignRewardText();
        }

        #endregion Unity callbacks


        #region Callbacks

        public void OnClickFreeMoneyButton()
        {
            // Handlers are subscribed before the video starts so they are in place when it ends.
            RegisterToRewardedAdEvents();
            CSingleton<CZombieKiller>.Instance.adController.ShowRewardedVideo(RewardedVideoSource.GunSelectCoinsForVideo);
            // Disabled at once so a second tap can't start another video; Update re-enables it
            // later if the daily limit allows.
            WannaDeactivate();
        }

        #endregion Callbacks

        private bool CanCheckRewardedButton()
        {
            if ((CSingleton<CZombieKiller>.Instance.settings != null) &&
                        CSingleton<CZombieKiller>.Instance.adController != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void CheckSave()
        {
            // Field 1 of the record written by SaveNumberOfViewedShopAds holds the last save time.
            string[] values = CPlayerPrefsX.GetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, string.Empty).Split('|');

            DateTime readDateTime = DateTime.Parse(values[1]);

            DateTime dateTimeNow = TimeNow();
            // TimeSpan.Days from raw ticks counts whole days since DateTime.MinValue, so different
            // values mean a different calendar day: a save at 23:59 read at 00:01 the next day is
            // dropped, while one from 00:01 read at 23:59 the same day is kept.
            TimeSpan dateTimeNowSpan = new TimeSpan(dateTimeNow.Ticks);
            TimeSpan readDateTimeSpan = new TimeSpan(readDateTime.Ticks);

            if (dateTimeNowSpan.Days != readDateTimeSpan.Days)
            {
                CPlayerPrefsX.DeleteKey(SAVE_NAME_GUNSELECT_REWARDED_ADS);
            }
        }

        private void LoadNumberOfViewedShopAds()
        {
            if (CPlayerPrefsX.HasKey(SAVE_NAME_GUNSELECT_REWARDED_ADS))
            {
                string[] values = CPlayerPrefsX.GetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, string.Empty).Split('|');
                // Field 2 holds the view count.
                numberOfViewedAds = int.Parse(values[2]);
            }
            else
            {
                numberOfViewedAds = 0;
            }
        }

        private void SaveNumberOfViewedShopAds()
        {
            // Rewrites the whole record with the current time, so CheckSave compares against the
            // latest save.
            CPlayerPrefsX.SetString(SAVE_NAME_GUNSELECT_REWARDED_ADS, "1" + "|" + TimeNow() + "|" + numberOfViewedAds);
        }

        private DateTime TimeNow()
        {
            return UnbiasedTime.Instance.Now();
        }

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
            // Every rewarded-video source raises these events, so only this button's source is
            // handled.
            if (source != RewardedVideoSource.GunSelectCoinsForVideo)
            {
                return;
            }
            // Counted before saving so the stored value includes this view.
            numberOfViewedAds++;
            SaveNumberOfViewedShopAds();

            CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(currentReward, ETypeOfAddCoins.RewardedVideoLevelSelect);
            CSingleton<CMainMenuController>.Instance.effectsManager.BonusForVideoEffect();

            // Released after the reward, so a later Closed or Failed event for the same video
            // finds no handler here and the next click subscribes once rather than stacking
            // handlers.
            ReleaseRewardedAdEvents();
        }

        private void OnRewardVideoClosed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
        {
            if (source != RewardedVideoSource.GunSelectCoinsForVideo)
            {
                return;
            }
            // Closing without a reward saves the unchanged count with a fresh time.
            SaveNumberOfViewedShopAds();
            ReleaseRewardedAdEvents();
        }

        private void OnRewardVideoFailed(AdMobRewarded.AdProvider provider, RewardedVideoSource source)
        {
            if (source != RewardedVideoSource.GunSelectCoinsForVideo)
            {
                return;
            }
            SaveNumberOfViewedShopAds();
            ReleaseRewardedAdEvents();
        }

        private void WannaDeactivate()
        {
            // Both Wanna methods return early when the button is already in the target state, so
            // the repeated calls from Update don't restart the pulse.
            if (!freeMoneyButton.IsInteractable())
            {
                return;
            }
            else
            {
                freeMoneyButton.interactable = false;
                if (highlight.ActivatedPulse())
                {
                    highlight.StopPulseInstant();
                }
            }

        }

        private void WannaActivate()
        {
            if (freeMoneyButton.IsInteractable())
            {
                return;
            }
            else
            {
                freeMoneyButton.interactable = true;
                if (!highlight.ActivatedPulse())
                {
                    highlight.StartPulse();
                }
            }

        }

        private void AssignRewardText()
        {
            // {0:#,0} is the .NET pattern that groups thousands with no decimals, e.g. 1500 shown
            // as 1,500 in an English culture.
            textReward.text = CMenuEffect.GetNumber(currentReward, "{0:#,0}");
        }
    }
}
