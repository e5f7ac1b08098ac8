/*
 * Drives the game's three ad kinds through the Google Mobile Ads API and keeps each one ready by
 * reloading it. Init readies the rewarded video and the first interstitial. Any failed load is
 * asked for again after AdRetrySeconds of real time. Closing an interstitial stores the close time
 * in player prefs and loads the next one at once. The CZombieKiller flag waitForInterestialToShow
 * is set before an interstitial shows. It is cleared when the ad closes or a load fails, and
 * WaitForInterstitialToClose polls it. ShowBanner builds a banner again after a failure, and
 * Update can keep calling it until one is visible.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    // The game's ads: banner, interstitial (CZombieKiller.waitForInterestialToShow is set while it shows) and the rewarded video,
    // gated by the online ad settings and the time since the last ad.
    public class CAdController : MonoBehaviour, IBannerService, IInterstitialService, IRewardedService
    {
        /// <summary>
        /// Ad unit ids set in the inspector; rewardedId reaches the rewarded ad only through Init.
        /// </summary>
        [SerializeField] private string bannerId = string.Empty, interstitialId = string.Empty, rewardedId = string.Empty;

        /// <summary>
        /// Used with WaitForSecondsRealtime, so the retry delay still runs out while Time.timeScale
        /// is zero, as in a paused game.
        /// </summary>
        private const float AdRetrySeconds = 30f;

        /// <summary>
        /// While true, Update retries ShowBanner on every 60th frame until a banner is visible.
        /// </summary>
        public bool canShowBannerOnUpdate;
        public AdMobRewarded adMobRewarded = new AdMobRewarded();

        private BannerView banner;
        private InterstitialAd interstitial;
        /// <summary>
        /// bannerVisible becomes true only when a banner loads or an already loaded banner is shown
        /// again; bannerFailed makes the next ShowBanner build a new banner.
        /// </summary>
        private bool bannerVisible, bannerLoaded, bannerFailed;

        public void Init()
        {
            adMobRewarded.adUnitId = rewardedId;
            // Each failed rewarded load or show schedules one retry after AdRetrySeconds.
            adMobRewarded.OnRewardVideoFailed += (provider, source) => StartCoroutine(PrepareRewardedAdLater());
            adMobRewarded.PrepareRewardedAd();
            CreateInterstitial();
        }

        private void CreateInterstitial()
        {
            if (interstitial != null)
                interstitial.Destroy();
            interstitial = new InterstitialAd(interstitialId);
            interstitial.OnAdClosed += (sender, args) => OnInterstitialFinished();
            interstitial.OnAdFailedToLoad += (sender, args) =>
            {
                // Cleared here too, so a coroutine in WaitForInterstitialToClose is not left
                // waiting for an ad that never loaded.
                CSingleton<CZombieKiller>.Instance.waitForInterestialToShow = false;
                StartCoroutine(CreateInterstitialLater());
            };
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        private IEnumerator CreateInterstitialLater()
        {
            yield return new WaitForSecondsRealtime(AdRetrySeconds);
            CreateInterstitial();
        }

        private void Update()
        {
            // At 60 fps this is about one attempt per second, and it stops once a banner is up.
            if (canShowBannerOnUpdate && !bannerVisible && Time.frameCount % 60 == 0)
                ShowBanner(false, false);
        }

        public void ShowBanner(bool reCreateBanner, bool commingFromGame)
        {
            if (!AdsAllowed(CSingleton<CZombieKiller>.Instance.settings.adsBannerStartDay))
                return;
            // A new banner is visible only after its OnAdLoaded event fires. Otherwise the
            // existing banner is shown again.
            if (banner == null || reCreateBanner || bannerFailed)
            {
                if (banner != null)
                    banner.Destroy();
                bannerLoaded = bannerFailed = false;
                banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
                banner.OnAdLoaded += (sender, args) => bannerVisible = bannerLoaded = true;
                banner.OnAdFailedToLoad += (sender, args) => bannerFailed = true;
                banner.LoadAd(new AdRequest.Builder().Build());
            }
            else
            {
                banner.Show();
                // If the earlier load has not finished, bannerLoaded is still false, so the banner
                // counts as hidden and Update keeps trying.
                bannerVisible = bannerLoaded;
            }
        }

        public void HideBanner()
        {
            if (banner != null)
                banner.Hide();
            bannerVisible = false;
        }

        public bool IsBannerVisible()
        {
            return bannerVisible;
        }

        public bool IsInterestitialLoaded()
        {
            CGameSettings settings = CSingleton<CZombieKiller>.Instance.settings;
            // The stored close time defaults to "0", so the first ad passes the gap check. With
            // minimalSecondsBetweenAds of 60, an interstitial closed 59 s ago is refused and one
            // closed 61 s ago is allowed.
            return interstitial != null && interstitial.IsLoaded() && AdsAllowed(settings.adsInterestStartDay)
                && DateTime.UtcNow.Ticks - long.Parse(CPlayerPrefsX.GetString(CPlayerPrefsInfo.C_LAST_AD_TIME, "0")) >= TimeSpan.FromSeconds(settings.minimalSecondsBetweenAds).Ticks;
        }

        public void ShowInterestitialAd()
        {
            // Only the load state is checked here; the start-day and time-gap gates are in
            // IsInterestitialLoaded.
            if (interstitial == null || !interstitial.IsLoaded())
                return;
            // Set before Show so the flag is already true while the ad is on screen;
            // OnInterstitialFinished clears it.
            CSingleton<CZombieKiller>.Instance.waitForInterestialToShow = true;
            CSingleton<CGoogleAnalyticsZK>.Instance.LogAdImpressionInterestial(AdMobRewarded.AdProvider.AdMob.ToString());
            interstitial.Show();
        }

        public IEnumerator WaitForInterstitialToClose()
        {
            // Yields one frame at a time until the interstitial closes or fails to load.
            while (CSingleton<CZombieKiller>.Instance.waitForInterestialToShow)
                yield return null;
        }

        public void PrepareRewardedAd()
        {
            adMobRewarded.PrepareRewardedAd();
        }

        // After a failed load or show the next rewarded ad is asked for a while later.
        private IEnumerator PrepareRewardedAdLater()
        {
            yield return new WaitForSecondsRealtime(AdRetrySeconds);
            PrepareRewardedAd();
        }

        public bool IsRewardedVideoAvailable()
        {
            return adMobRewarded.IsRewardedVideoAvailable();
        }

        public bool ShowRewardedVideo(RewardedVideoSource pSource)
        {
            return adMobRewarded.ShowRewardedVideo(pSource);
        }

        private void OnInterstitialFinished()
        {
            // Stored as UTC ticks in text, which IsInterestitialLoaded parses back to enforce the
            // minimal gap between ads.
            CPlayerPrefsX.SetString(CPlayerPrefsInfo.C_LAST_AD_TIME, DateTime.UtcNow.Ticks.ToString());
            CSingleton<CZombieKiller>.Instance.waitForInterestialToShow = false;
            CreateInterstitial();
        }

        private bool AdsAllowed(int pStartDay)
        {
            // Both the global ads switch and the player's current day must allow the ad kind.
            return CSingleton<CZombieKiller>.Instance.settings.adsEnabled && CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() >= pStartDay;
        }
    }
}
