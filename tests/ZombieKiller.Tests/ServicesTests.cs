/*
 * Checks the game's wrappers for sign-in, analytics, error reporting and local notifications. The
 * test classes record what the game sends in static lists: PlayGamesPlatform.reported,
 * FirebaseAnalytics.calls, GoogleAnalyticsV4.hits, and the notification Manager's scheduled list.
 * The static flag PlayGamesLocalUser.signInSucceeds decides how sign-in ends. A failed sign-in
 * starts Firebase messaging and drops achievements; a successful one starts Firebase analytics and
 * reports achievements instead.
 */
using System;
using System.Linq;
using GooglePlayGames;
using SolvoTix;
using UnityEngine;
using UTNotifications;
using Xunit;

namespace ZombieKiller.Tests
{
    public class ServicesTests : WorldTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor empties the shared static
        /// recorders before every test.
        /// </summary>
        public ServicesTests()
        {
            PlayGamesPlatform.reported.Clear();
            Firebase.Analytics.FirebaseAnalytics.calls.Clear();
            GoogleAnalyticsV4.hits.Clear();
            Manager.Instance.scheduled.Clear();
        }

        [Fact]
        public void Google_play_sign_in_fails_starts_firebase_messaging_and_skips_achievements()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            // One frame lets sign-in run and finish.
            Step();
            Assert.False(zk.googlePlayServices.playerLoginSuccessful);
            Assert.True(Get<bool>(zk.firebaseMessaging, "initialized"));
            Assert.Empty(Firebase.Analytics.FirebaseAnalytics.calls);

            // Without a successful login, unlock and increment calls are dropped and nothing
            // reaches the platform.
            zk.googlePlayServices.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
            zk.googlePlayServices.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 3);
            Assert.Empty(PlayGamesPlatform.reported);
            AssertNoExceptions();
        }

        [Fact]
        public void Signed_in_player_starts_firebase_analytics_and_reports_achievements()
        {
            PlayGamesLocalUser.signInSucceeds = true;
            try
            {
                CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
                Step();
                Assert.True(zk.googlePlayServices.playerLoginSuccessful);
                // The two calls recorded are analytics collection switched on and the user id set.
                Assert.Equal(new[] { "collection:True", "user:0" }, Firebase.Analytics.FirebaseAnalytics.calls);
                // Messaging stays uninitialised on the signed-in path, the reverse of the failed
                // sign-in test.
                Assert.False(Get<bool>(zk.firebaseMessaging, "initialized"));

                zk.googlePlayServices.UnlockAchievement("A1");
                zk.googlePlayServices.IncrementAchievement("A2", 3);
                // An unlock is reported as progress 100, and an increment passes its step count
                // through.
                Assert.Equal(new[] { "progress:A1:100", "increment:A2:3" }, PlayGamesPlatform.reported);
            }
            finally { PlayGamesLocalUser.signInSucceeds = false; }
            AssertNoExceptions();
        }

        [Fact]
        public void Analytics_events_reach_google_analytics()
        {
            CGoogleAnalyticsZK ga = CGoogleAnalyticsZK.Instance;
            ga.LogPurchaseShopItem(3, "Grenade");
            ga.LogAddCoins(ETypeOfAddCoins.BuyFromShop, 500);
            ga.LogGBLoseWin("win", 4);
            ga.LogRateUsDialogOpen("MainMenu");
            ga.LogRateUsDialogGoStore("MainMenu");
            ga.LogOnPauseHit();
            ga.SendScreenHit("GunSelect");
            // Each event hit is recorded as category/action/label/value. The pause hit has an
            // empty label and a value of 1, while the others carry 0.
            Assert.Equal(new[]
            {
                "event:ArmyShopBuy/Grenade/3/0", "event:AddCoins/BuyFromShop/500/0", "event:GB_DayEvalution/win/4/0",
                "event:RateUsDialog/Open/MainMenu/0", "event:RateUsDialog/GoStore/MainMenu/0", "event:Helpers/OnPauseHit//1", "screen:GunSelect",
            }, GoogleAnalyticsV4.hits);
            AssertNoExceptions();
        }

        [Fact]
        public void Errors_and_warnings_are_reported_once_each_every_three_seconds()
        {
            // An earlier hit is sent and flushed, then cleared, so only the error reports are
            // counted below.
            CGoogleAnalyticsZK.Instance.LogOnPauseHit();
            Step();
            GoogleAnalyticsV4.hits.Clear();
            // Three copies of each message go in, but one report comes out for each distinct
            // message.
            for (int i = 0; i < 3; i++)
            {
                Debug.LogError("gun broken");
                Debug.LogWarning("low ammo");
            }
            Step(10);
            // Reports are held back: none has been sent after 10 frames, and both have been sent
            // within 25 more.
            Assert.Empty(GoogleAnalyticsV4.hits);
            Step(25);
            Assert.Equal(2, GoogleAnalyticsV4.hits.Count);
            string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            Assert.StartsWith("exception:" + scene + " || gun broken || ", GoogleAnalyticsV4.hits[0]);
            // The trailing flag is True for the logged error and False for the warning.
            Assert.EndsWith(":True", GoogleAnalyticsV4.hits[0]);
            Assert.StartsWith("exception:" + scene + " || low ammo || ", GoogleAnalyticsV4.hits[1]);
            Assert.EndsWith(":False", GoogleAnalyticsV4.hits[1]);

            // Already reported: not sent again.
            Debug.LogError("gun broken");
            Step(35);
            Assert.Equal(2, GoogleAnalyticsV4.hits.Count);
        }

        [Fact]
        public void Local_notifications_are_scheduled_and_cancelled()
        {
            // A non-null sound name adds a "sound" entry to the notification's userData and
            // nothing else.
            CNotificationsUT.SetNotification(30, 5, "t", "x", "", "beep");
            CNotificationsUT.SetNotification(DateTime.Now.AddHours(2), 6, "t", "x", "lay", null);
            CNotificationsUT.SetNotificationInMinutes(4, 777, "t", "x", "custom_notification2");
            Assert.Equal(new[] { "sound" }, Manager.Instance.scheduled.Single(n => n.id == 5).userData.Keys);
            // The window allows for the time passed between scheduling and checking.
            Assert.InRange((Manager.Instance.scheduled.Single(n => n.id == 6).triggerDateTime - DateTime.Now).TotalMinutes, 119, 120);
            // 4 minutes is 240 s, with a 5 s window for elapsed time.
            Assert.InRange((Manager.Instance.scheduled.Single(n => n.id == 777).triggerDateTime - DateTime.Now).TotalSeconds, 235, 240);

            // Cancelling by id removes only that notification, leaving the other two.
            CNotificationsUT.CancelNotificationWithId(6);
            Assert.Equal(2, Manager.Instance.scheduled.Count);
            Assert.DoesNotContain(Manager.Instance.scheduled, n => n.id == 6);
            CNotificationsUT.CancelAllNotifications();
            Assert.Empty(Manager.Instance.scheduled);
            AssertNoExceptions();
        }
    }
}
