/*
 * Covers the shop in the menu: buying consumables, the timed gift, and currency effects with the
 * hero animation. ShopDay raises the player's level until the given day is reached, builds the
 * menu scene and steps two frames so the shop items refresh. Count reads how many of an item the
 * player owns from ShopItemDataManager. Players start these tests with 500 coins, as the coin
 * asserts show.
 */
using System;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class ShopTests : WorldTest
    {
        static MenuScene ShopDay(int day)
        {
            while (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() < day) CSingleton<CZombieKiller>.Instance.GetPlayerData().LevelIncrement();
            var s = MenuScene.Build();
            Step(2);
            return s;
        }

        static int Count(MenuScene s, EShopItemID id) => s.zk.ShopItemDataManager.GetPlayerShopItemData(id).count;

        [Fact]
        public void Shop_sells_consumables_for_coins_from_their_unlock_day()
        {
            var s = ShopDay(2);
            var kit = s.shop.GetShopItemFromList(EShopItemID.FirstAidKid, false);
            var grenade = s.shop.GetShopItemFromList(EShopItemID.Grenade, false);
            // The price is read from config slot 8 and checked to be positive.
            Assert.Equal(CScriptableSingleton<CConfigGame>.Instance.GetShopItemPrice(8), kit.price);
            Assert.True(kit.price > 0);
            // A purchase buys a pack of three, as the "3x" header shows.
            Assert.StartsWith("3x ", kit.header.text);
            Assert.True(kit.buyButton.interactable);
            // On day 2 the grenade is still locked, so its buy button is disabled.
            Assert.True(grenade.unlockIcon.activeSelf); // from day 5
            Assert.False(grenade.buyButton.interactable);

            kit.button_BuyItem();
            // One purchase raises the count from 0 to 3 and takes the price from the 500 starting
            // coins.
            Assert.Equal(3, Count(s, EShopItemID.FirstAidKid));
            Assert.Equal(500 - kit.price, (int)s.zk.GetCoins());
            Assert.Equal("3x", kit.currentCount.text);

            // With one coin less than the price, the button is disabled and a forced click changes
            // neither count nor coins.
            s.zk.SetCoins(kit.price - 1);
            s.shop.RefreshAllItems();
            Assert.False(kit.buyButton.interactable);
            kit.button_BuyItem(); // not enough coins
            Assert.Equal(3, Count(s, EShopItemID.FirstAidKid));
            Assert.Equal(kit.price - 1, (int)s.zk.GetCoins());
            AssertNoExceptions();
        }

        [Fact]
        public void Gift_gives_its_items_once_per_gift_time()
        {
            var s = ShopDay(2);
            s.shop.gameObject.SetActive(true); // the shop menu is shown
            // Passing true asks for the gift slot instead of a shop item.
            var gift = s.shop.GetShopItemFromList(EShopItemID.None, true);
            Button giftButton = gift.giftButton.GetComponent<Button>();
            Assert.Equal(EShopItemID.FirstAidKid, gift.itemId); // the only gift available on day 2
            // At the start the gift time has not passed, so the gift cannot be claimed.
            Assert.False(giftButton.interactable);

            // The last gift time is set to GetGiftTime() + 1 seconds ago. For example, with a gift
            // time of 3600 the stored value is now minus 3601, so the gift is due.
            PlayerPrefs.SetString("shopItemGift", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - CScriptableSingleton<CConfigGame>.Instance.GetGiftTime() - 1).ToString());
            Step(2);
            Assert.True(giftButton.interactable);
            // The shop button's alert updates only when it is refreshed.
            s.shopButton.RefreshButton();
            Assert.True(Get<GameObject>(s.shopButton, "giftAlert").activeSelf);

            // Claiming the gift adds one kit without spending coins, and it closes both the button
            // and the alert until the next gift time.
            gift.giftButton.button_OnButtonClick();
            Assert.Equal(1, Count(s, EShopItemID.FirstAidKid));
            Assert.Equal(500, (int)s.zk.GetCoins());
            Assert.False(giftButton.interactable);
            Assert.False(Get<GameObject>(s.shopButton, "giftAlert").activeSelf);
            Step(5);
            Assert.False(giftButton.interactable);
            AssertNoExceptions();
        }

        [Fact]
        public void Coin_effects_and_the_hero_animation_play()
        {
            var s = MenuScene.Build();
            Step(2);
            var fx = s.controller.effectsManager;
            // These eleven calls each play their own particle system on the effects manager.
            fx.HourBonusEffect(); fx.InstallRewardEffect(); fx.BonusForVideoEffect(); fx.BuyWeaponEffect();
            fx.DamageButtonCurrencyEffect(); fx.AmmoButtonCurrencyEffect(); fx.SpreadButtonCurrencyEffect(); fx.ReloadingButtonCurrencyEffect();
            fx.BuySmallPackEffect(); fx.BuyNormalPackEffect(); fx.BuyMonsterPackEffect();
            var own = MenuScene.Make<ParticleSystem>("own", s.canvas);
            fx.GeneralCurrencyEffect(own);
            fx.SetEffectHolderPositionToLast();
            Assert.True(own.isPlaying);
            Assert.Equal(11, fx.GetComponentsInChildren<ParticleSystem>().Count(p => p.isPlaying)); // all but the general one, which played its own system

            s.zk.OnCloseGunSelectToMenu(); // the hero starts shooting 0.65 s later
            var flash = Get<Image>(fx.menuRateUsHeroShooting, "uiImageForAnimation");
            float maxAlpha = 0;
            // 100 steps of 0.01 s cover 1 s and record the highest alpha of the hero's
            // muzzle-flash image.
            for (int i = 0; i < 100; i++) { Step(1, 0.01f); maxAlpha = Math.Max(maxAlpha, flash.color.a); }
            Assert.True(maxAlpha > 0.5f);
            // Opening the gun select again ends the hero animation before the test finishes.
            s.zk.OnOpenGunSelectFromMenu();
            AssertNoExceptions();
        }
    }
}
