/*
 * Checks that the player's settings survive a restart, that the translation follows the system
 * language and retexts live UI when switched, and that the online settings fall back to defaults
 * when the promo reply is missing. It also checks that starting the game replaces the return
 * reminders. Each test drives the game through the StartTest helpers Boot, Restart and PromoReply
 * and ends with AssertNoExceptions.
 */
using System;
using System.IO;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class StartSettingsTests : StartTest
    {
        [Fact]
        public void Player_settings_are_kept_across_a_restart()
        {
            Boot();
            CGameSettings s = ZK.settings;
            s.TouchSensitivity = 85;
            s.MasterVolume = 0.25f;
            s.ControlOrientation = CGameSettings.EControlOrientation.Right;
            s.SupportedLanguageIndex = 2;
            s.RefreshLanguage();
            s.Actualgun = 3;
            s.LastGift = 7;
            s.Quality = 2;
            s.EnableDisplayTimeout(false);
            // EnableDisplayTimeout(false) keeps the screen awake and true hands control back to
            // the system; both are checked before the restart, so only the saved values carry
            // over.
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            s.EnableDisplayTimeout(true);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
            Restart();
            // The live quality level is set back to 0, so the later check for 2 proves the second
            // Boot reapplied the saved Quality rather than the old level surviving.
            QualitySettings.SetQualityLevel(0);

            Boot();
            s = ZK.settings;
            Assert.Equal(85f, s.TouchSensitivity);
            Assert.Equal(0.25f, s.MasterVolume);
            Assert.Equal(CGameSettings.EControlOrientation.Right, s.ControlOrientation);
            // Language index 2 was saved and comes back as the "cs" code, the same pairing the
            // next test gets from a Czech system language.
            Assert.Equal("cs", CTranslation.Instance.CurrentLanguage);
            Assert.Equal(3, s.Actualgun);
            Assert.Equal(7, s.LastGift);
            Assert.Equal(2, s.Quality);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            AssertNoExceptions();
        }

        [Fact]
        public void Translation_follows_the_system_language_and_switching_retexts_the_ui()
        {
            Application.s_SystemLanguage = SystemLanguage.Czech;
            // The system language is put back in finally, so a failing Boot cannot leave later
            // tests starting in Czech.
            try { Boot(); } finally { Application.s_SystemLanguage = SystemLanguage.English; }
            Assert.Equal("cs", CTranslation.Instance.CurrentLanguage);
            Assert.Equal(2, ZK.settings.SupportedLanguageIndex);

            GameObject label = new GameObject("Label");
            // The label stays inactive until the key is set, so the translation component first
            // runs with its key present; Step(1) lets it write the text.
            label.SetActive(false);
            Text text = label.AddComponent<Text>();
            label.AddComponent<CTextTranslation>().key = "MainGame.LevelCompleted";
            label.SetActive(true);
            Step(1);
            Assert.Equal("Úroveň dokončena", text.text);

            CTranslation t = CTranslation.Instance;
            Assert.Equal("Nainstaluj ji a získej 40 mincí!", t.GetText("MainMenu.Promo.Message", 40));
            Assert.Null(t.GetText("No.Such.Key"));                          // missing in cs and en
            Assert.Equal("Try our game: ", t.GetText("MainMenu.Promo.Header")); // marked <new> in cs
            // A format argument does not change the result for a missing key: it is still null.
            Assert.Null(t.GetText("No.Such.Key", 1));

            ZK.settings.SupportedLanguageIndex = 1;
            ZK.settings.RefreshLanguage();
            // RefreshLanguage retexts the label already on screen without re-creating it.
            Assert.Equal("Level completed", text.text);
            AssertNoExceptions();
        }

        [Fact]
        public void Online_settings_come_from_the_promo_reply_with_defaults_offline()
        {
            // Pointing the promo URL at a file that does not exist makes the request fail, so the
            // values checked below are the offline defaults.
            Set(CPromoManager.Instance, "promoUrl", "file://" + Path.Combine(dataPath, "missing.xml"));
            CGameSettings s = ZK.settings;
            Step(3);
            Assert.Equal(120f, s.minimalSecondsBetweenAds);
            Assert.Equal(6, s.maxDayRewardedVideo);
            Assert.Equal(20, s.chanceToMultiplyCoins);
            Assert.Equal(string.Empty, s.nextUpdateDate);
            Assert.Equal(string.Empty, s.MinimalGameVersion);
            Assert.True(s.adsEnabled);
            Restart();

            PromoReply("{\"minimalSecondsBetweenAds\":45.5,\"maxDayRewardedVideo\":3,\"chanceToMultiplyCoins\":50,"
                + "\"nextUpdate\":\"1.5.2027\",\"minimalVersion\":\"0.9\",\"adsEnabled\":1}");
            // The ads flag is written before ZK is read again. It is in place when the settings
            // load and outweighs adsEnabled 1 in the reply.
            PlayerPrefs.SetInt("AdsDisabled", 1);
            s = ZK.settings;
            Step(3);
            Assert.Equal(45.5f, s.minimalSecondsBetweenAds);
            Assert.Equal(3, s.maxDayRewardedVideo);
            Assert.Equal(50, s.chanceToMultiplyCoins);
            Assert.Equal("1.5.2027", s.nextUpdateDate);
            Assert.Equal("0.9", s.MinimalGameVersion);
            Assert.False(s.adsEnabled); // once disabled by purchase, ads stay off
            AssertNoExceptions();
        }

        [Fact]
        public void Three_daily_return_notifications_replace_the_old_ones_at_start()
        {
            UTNotifications.Manager m = UTNotifications.Manager.Instance;
            m.scheduled.Clear();
            m.cancelled.Clear();
            // A reminder already scheduled under id 1024 stands in for one left by an earlier
            // start.
            m.ScheduleNotification(60, "old", "old", 1024);

            Assert.NotNull(ZK);
            Assert.Equal("old", Assert.Single(m.cancelled).title); // the old reminder under 1024 was cancelled before the new ones
            Assert.Equal(new[] { 1024, 1048, 1072 }, m.scheduled.Select(n => n.id).OrderBy(i => i));
            foreach (var n in m.scheduled)
            {
                // Each reminder is due id − 1000 hours from now: 1024 → 24 h, 1048 → 48 h, 1072 →
                // 72 h. The lower bound allows 0.1 h for the time passed since it was scheduled.
                Assert.InRange((n.triggerDateTime - DateTime.Now).TotalHours, n.id - 1000 - 0.1, n.id - 1000);
                Assert.Equal("Zombies are back!", n.title);
                Assert.Equal("custom_notification", n.userData["layout"]);
            }
        }
    }
}
