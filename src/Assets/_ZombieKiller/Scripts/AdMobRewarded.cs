/*
 * Wraps AdMob's shared rewarded-video object behind IRewardedService. PrepareRewardedAd hooks the
 * ad callbacks once and starts a load. ShowRewardedVideo remembers the source and plays a loaded
 * ad. The callbacks set the rewarded flag and route a close or a load failure into Finish, which
 * raises the events and, after a close, loads the next ad.
 */
using System;
using GoogleMobileAds.Api;
using SolvoTix;

namespace ZombieKiller
{
    // Rewarded video over AdMob: each event carries the source given to ShowRewardedVideo; Rewarded is raised before Closed.
    public class AdMobRewarded : IRewardedService
    {
        public enum AdProvider { AdMob }

        public event Action<AdProvider, RewardedVideoSource> OnRewardVideoRewarded, OnRewardVideoClosed, OnRewardVideoFailed;

        public string adUnitId = string.Empty;
        private RewardedVideoSource source;
        /// <summary>
        /// rewarded is set by the reward callback and read when the ad closes; initialized guards
        /// the one-time subscription.
        /// </summary>
        private bool rewarded, initialized;

        public void PrepareRewardedAd()
        {
            if (!initialized)
            {
                initialized = true;
                // The handlers sit on a shared instance, so subscribing again would run Finish
                // twice per close.
                RewardBasedVideoAd.Instance.OnAdRewarded += (sender, reward) => rewarded = true;
                RewardBasedVideoAd.Instance.OnAdClosed += (sender, args) => Finish(true);
                RewardBasedVideoAd.Instance.OnAdFailedToLoad += (sender, args) => Finish(false);
            }
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), adUnitId);
        }

        public bool IsRewardedVideoAvailable()
        {
            return RewardBasedVideoAd.Instance.IsLoaded();
        }

        public bool ShowRewardedVideo(RewardedVideoSource pSource)
        {
            source = pSource;
            rewarded = false;
            // When nothing is loaded, only the failed event fires, no video plays and no new load
            // starts here.
            if (!IsRewardedVideoAvailable())
            {
                OnRewardVideoFailed?.Invoke(AdProvider.AdMob, pSource);
                return false;
            }
            CSingleton<CGoogleAnalyticsZK>.Instance.LogAdImpressionRewardedVideo(pSource.ToString());
            RewardBasedVideoAd.Instance.Show();
            return true;
        }

        private void Finish(bool pClosed)
        {
            // A reward counts only if the reward callback came before the close; a load failure
            // never rewards.
            if (pClosed && rewarded)
                OnRewardVideoRewarded?.Invoke(AdProvider.AdMob, source);
            rewarded = false;
            if (pClosed)
            {
                OnRewardVideoClosed?.Invoke(AdProvider.AdMob, source);
                PrepareRewardedAd(); // the network needs a fresh load for every video
            }
            else
                OnRewardVideoFailed?.Invoke(AdProvider.AdMob, source);
        }
    }
}
