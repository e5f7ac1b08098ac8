/*
 * Tests the coin economy on a built menu scene: the bank moving into the wallet, spending and
 * adding, the hour bonus, free coins for a rewarded video and store coin packs. Every test starts
 * the wallet at 500 coins, as its assertions show. The ad stub has no fill unless a test sets
 * AdNetwork.hasFill. The free-money test resets it in finally, so other tests still see no fill.
 */
using System;
using GoogleMobileAds.Api;
using SolvoTix;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class CoinsTests : WorldTest
    {
        [Fact]
        public void Coins_spend_add_and_bank_move_to_the_wallet_with_texts_and_lifetime_total()
        {
            // The bank holds 120 + 30 = 150 before the scene is built; after stepping, the wallet
            // holds 500 + 150 = 650 and the bank key reads 0.
            CCoinsController.AddCoinsToBank(120);
            CCoinsController.AddCoinsToBank(30);
            var s = MenuScene.Build();
            int changes = 0;
            s.coins.OnChangeCoins += () => changes++;
            // Right after the build the text still shows only the starting 500, before the bank
            // has moved.
            Assert.Equal("500", s.coinsText.text);
            Step(15);
            Assert.Equal(650, (int)s.zk.GetCoins()); // the bank went to the wallet
            Assert.Equal(0, CPlayerPrefsX.GetInt("1", 0));
            Assert.Equal("650", s.coinsText.text);
            Assert.Equal("650", s.shopCoinsText.text);

            // 651 is one more than the 650 held and is refused without spending; 600 leaves 50,
            // and adding 25 gives 75.
            Assert.False(s.coins.SpendCoins(651));
            Assert.True(s.coins.SpendCoins(600));
            s.coins.AddCoins(25);
            Step(15);
            Assert.Equal(75, (int)s.zk.GetCoins());
            Assert.Equal("75", s.coinsText.text);
            Assert.Equal(3, changes); // bank move, spend, add

            string logged = null;
            // Captures the line that ShowInfo logs. The lifetime total counts 500 + 150 + 25 = 675
            // coins added, and the 600 spent does not lower it.
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("Complete added coins")) logged = text; };
            Application.logMessageReceived += log;
            s.zk.gameBalancing.ShowInfo();
            Application.logMessageReceived -= log;
            Assert.Equal("Complete added coins: " + (500 + 150 + 25), logged);
            AssertNoExceptions();
        }

        /// <summary>
        /// Builds the hour-bonus button on an inactive object. Its private fields are wired first,
        /// and then the object is activated, so Unity runs Awake only once they are set.
        /// </summary>
        static CHourBonusButtonZK HourButton(MenuScene s, out Text time, out Text reward)
        {
            var go = new GameObject("HourBonus");
            go.SetActive(false);
            go.transform.SetParent(s.canvas, false);
            var button = go.AddComponent<CHourBonusButtonZK>();
            time = MenuScene.Make<Text>("time", go.transform);
            reward = MenuScene.Make<Text>("reward", go.transform);
            Set(button, "thisButton", go.GetComponent<Button>());
            Set(button, "timeText", time);
            Set(button, "finalTextId", "HourBonus.Collect");
            Set(button, "textReward", reward);
            go.AddComponent<CUIHourBonusButton>();
            go.SetActive(true);
            return button;
        }

        [Fact]
        public void Hour_bonus_counts_down_then_gives_its_reward_once_and_starts_again()
        {
            var s = MenuScene.Build();
            var bonus = HourButton(s, out Text time, out Text reward);
            Step(2);
            Button button = bonus.GetComponent<Button>();
            Assert.False(button.interactable);
            // The first countdown is four minutes; the pattern also accepts 00:03:50 to 00:03:59
            // in case the clock moves during the test.
            Assert.Matches("^(00:04:00|00:03:5\\d)$", time.text); // the wall clock may tick meanwhile
            int hourReward = CScriptableSingleton<CConfigGame>.Instance.GetHourReward();
            Assert.True(hourReward > 0);
            Assert.Equal(CMenuEffect.GetNumber(hourReward, "{0:#,0}"), reward.text);

            // the first four minutes went by while the game was closed
            PlayerPrefs.SetString("hourButton", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 241).ToString());
            // With the start stored 241 s ago, the 240 s countdown has passed, so the button
            // becomes clickable.
            Step(2);
            Assert.True(button.interactable);

            bonus.GetComponent<CUIHourBonusButton>().button_GetBonus();
            // Collecting adds the reward once and disables the button. The next countdown is three
            // hours, 10800 s, with up to ten seconds allowed for drift.
            Assert.Equal(500 + hourReward, (int)s.zk.GetCoins());
            Assert.False(button.interactable);
            Assert.True(CPlayerPrefsX.GetBool(CHourBonusButtonZK.FirstCountdownKey, false));
            Assert.InRange(bonus.GetRemainingTime, 10790, 10800);
            Step(12);
            Assert.False(button.interactable);
            Assert.Matches("^(03:00:00|02:59:5\\d)$", time.text);
            AssertNoExceptions();
        }

        [Fact]
        public void Ready_hour_bonus_text_follows_the_language()
        {
            var s = MenuScene.Build();
            PlayerPrefs.SetString("hourButton", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 241).ToString());
            HourButton(s, out Text time, out Text reward);
            Step(2);
            // The ready text changes with each language switch and returns to English when index 1
            // is chosen again.
            Assert.Equal("Collect!", time.text);
            s.zk.settings.SupportedLanguageIndex = 2;
            s.zk.settings.RefreshLanguage();
            Assert.Equal("Vyzvedni!", time.text);
            s.zk.settings.SupportedLanguageIndex = 1;
            s.zk.settings.RefreshLanguage();
            Assert.Equal("Collect!", time.text);
            AssertNoExceptions();
        }

        /// <summary>
        /// Builds the free-money button the same way: the object stays inactive while its fields
        /// are set.
        /// </summary>
        static CFreeMoneyRewardedAdButton FreeMoneyButton(MenuScene s)
        {
            var go = new GameObject("FreeMoney");
            go.SetActive(false);
            go.transform.SetParent(s.canvas, false);
            var free = go.AddComponent<CFreeMoneyRewardedAdButton>();
            Set(free, "textReward", MenuScene.Make<Text>("reward", go.transform));
            Set(free, "freeMoneyButton", go.AddComponent<Button>());
            Set(free, "highlight", go.AddComponent<CScaleAnimationComponent>());
            go.SetActive(true);
            return free;
        }

        [Fact]
        public void Free_coins_for_a_video_only_when_a_video_rewards_and_within_the_daily_limit()
        {
            var s = MenuScene.Build();
            var free = FreeMoneyButton(s);
            Step(70);
            // With no fill, the button stays disabled and a click leaves the coins at 500.
            Assert.False(free.GetComponent<Button>().interactable); // no fill: no video
            free.OnClickFreeMoneyButton();
            Assert.Equal(500, (int)s.zk.GetCoins());
            // The banner start day is 0, so only the missing fill keeps the gun select banner
            // hidden.
            s.zk.settings.adsBannerStartDay = 0;
            s.zk.OnOpenGunSelectFromMenu();
            Assert.False(s.zk.adController.IsBannerVisible());

            AdNetwork.hasFill = true; // the network fills later in the session: the failed load and show are asked again
            try
            {
                Step(360);
                Assert.True(free.GetComponent<Button>().interactable);
                Assert.True(Get<InterstitialAd>(s.zk.adController, "interstitial").IsLoaded()); // so is the interstitial
                Assert.True(s.zk.adController.IsBannerVisible()); // and the gun select banner
                free.OnClickFreeMoneyButton();
                int reward = CScriptableSingleton<CConfigGame>.Instance.GetFreeVideoReward();
                Assert.Equal(500 + reward, (int)s.zk.GetCoins());
                // The stored record ends in the day's video count, so it goes from "|1" after the
                // first reward to "|2" after the second.
                Assert.EndsWith("|1", CPlayerPrefsX.GetString("gunSelectRewAds", ""));
                Assert.False(free.GetComponent<Button>().interactable);
                Step(70);                                                  // the next video is loaded after one is closed
                Assert.True(free.GetComponent<Button>().interactable);
                free.OnClickFreeMoneyButton();
                Assert.Equal(500 + 2 * reward, (int)s.zk.GetCoins());
                Assert.EndsWith("|2", CPlayerPrefsX.GetString("gunSelectRewAds", ""));
                Clear();

                // the day's videos are used up
                CPlayerPrefsX.SetString("gunSelectRewAds", "1|" + UnbiasedTime.Instance.Now() + "|" + s.zk.settings.maxDayRewardedVideo);
                s = MenuScene.Build();
                free = FreeMoneyButton(s);
                Step(70);
                Assert.True(s.zk.adController.IsRewardedVideoAvailable());
                Assert.False(free.GetComponent<Button>().interactable);
            }
            finally { AdNetwork.hasFill = false; }
            AssertNoExceptions();
        }

        [Fact]
        public void Coin_packs_stay_unpaid_until_the_store_completes_the_purchase()
        {
            var s = MenuScene.Build();
            Step(2);
            var store = StoreController.last;
            var config = CScriptableSingleton<CConfigGame>.Instance;
            // The expected coins for each store product id; no_ads and normal_pack_full grant
            // none.
            var rewards = new System.Collections.Generic.Dictionary<string, int> { ["no_ads"] = 0, ["small_pack"] = config.GetSmallPackRewards(),
                ["normal_pack"] = config.GetNormalPackRewards(), ["monster_pack"] = config.GetMonsterPackRewards(), ["normal_pack_full"] = 0 };
            foreach (var id in rewards.Keys) Assert.NotNull(store.products.WithID(id));
            // Each price label shows the store's localized price for its product.
            foreach (var (price, id) in new[] { ("priceSmall", "small_pack"), ("priceNormal", "normal_pack"), ("priceMonster", "monster_pack"), ("priceFakeNormal", "normal_pack_full") })
                Assert.Equal(store.products.WithID(id).metadata.localizedPriceString, Get<Text>(s.buyMenu, price).text);
            foreach (var (text, id) in new[] { ("purchaseRewardSmallPack", "small_pack"), ("purchaseRewardNormalPack", "normal_pack"), ("purchaseRewardMonsterPack", "monster_pack") })
                Assert.Equal(CMenuEffect.GetNumber(rewards[id], "{0:#,0}"), Get<Text>(s.buyMenu, text).text);

            // Pressing the buy buttons only starts the purchases, so the coins stay at 500 until
            // the store completes them.
            s.buyMenu.ButtonSmallCoinPackage();
            s.buyMenu.ButtonNormalCoinPackage();
            s.buyMenu.ButtonMonsterCoinPackage();
            s.buyMenu.ButtonRemoveAds();
            Step(5);
            Assert.Equal(500, (int)s.zk.GetCoins());

            foreach (var pack in rewards) // no_ads grants nothing: the game dropped the ad removal
            {
                int before = (int)s.zk.GetCoins();
                // Each completion is checked against the total just before it, so each pack must
                // add exactly its own reward.
                store.CompletePurchase(pack.Key);
                Assert.Equal(before + pack.Value, (int)s.zk.GetCoins());
            }
            AssertNoExceptions();
        }
    }
}
