/*
 * Checks that installing the promoted app pays its coin reward only once, and only when the reward
 * popup is closed. A one-app promo reply is served by file URL. The promo component and the reward
 * popup are wired into a menu scene while inactive. StartInstalation records the bundle id under
 * Promo.Installing. A gun-select menu then receives a resume, which leaves coins and the pending
 * key unchanged because the app is not installed. Opening the reward popup directly still pays
 * nothing; closing it adds the reward, and a second close adds nothing more.
 */
using System.IO;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class ShopInstallRewardTests : WorldTest
    {
        // CPromoManager.AppInstallFinished asks Android's package manager whether the promoted app is installed; on this platform
        // (Application.platform is LinuxPlayer) it is never installed, so the gun select's check keeps the reward back.
        [Fact]
        public void Install_reward_is_not_given_until_the_promo_app_is_installed_then_once_on_closing_its_popup()
        {
            // The reply has an app list but no settings element, and it still parses.
            string reply = Path.Combine(dataPath, "promo.xml");
            File.WriteAllText(reply, "<xml><list><app><name>Farm Hero</name><bundleid>com.solvotix.farm</bundleid>" +
                "<urlMoreGames>https://store/more</urlMoreGames></app></list></xml>");
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            Set(CPromoManager.Instance, "promoUrl", "file://" + reply);

            var promoGo = new GameObject("Promo");
            // The promo object stays inactive until it is wired into the menu controller, so it
            // starts against a complete scene.
            promoGo.SetActive(false);
            var promo = promoGo.AddComponent<CZKPromoManager>();
            promo.headerText = promoGo.AddComponent<Text>();
            promo.imageApp = new GameObject("image").AddComponent<Image>();
            MenuScene s = MenuScene.Build();
            s.controller.promoManager = promo;
            promoGo.SetActive(true);

            // the install-reward popup (id 10) with its message
            var popupGo = new GameObject("PopupReward", typeof(RectTransform));
            // The popup stays inactive until its id and CRewardMenu's textMessage are set, so the
            // menu fills the message as soon as it starts.
            popupGo.SetActive(false);
            var popup = popupGo.AddComponent<CMenuPopupZK>();
            Set(popup, "id", EGameMenuId.MainMenu_Reward);
            var message = MenuScene.Make<Text>("message", popupGo.transform);
            Set(popupGo.AddComponent<CRewardMenu>(), "textMessage", message);
            popupGo.SetActive(true);
            s.menuManager.AddPopup(popup, false);
            int reward = CScriptableSingleton<CConfigGame>.Instance.GetInstallRewardCoin();
            // The message is built from the configured reward amount.
            Assert.Equal("Install the game and get " + reward + " coins!", message.text);

            Step(3);
            // Three frames earlier the reply was loaded, so the app is known before installation
            // starts.
            promo.StartInstalation();
            Assert.Equal("com.solvotix.farm", PlayerPrefs.GetString("Promo.Installing"));

            // the gun-select menu opens and the game comes back from the store
            var gunGo = new GameObject("MenuGunSelector", typeof(RectTransform));
            gunGo.SetActive(false);
            var gunMenu = gunGo.AddComponent<CUIGunSelectorMenu>();
            // The gun-select menu is given the scene's shop button and an inactive free-money
            // button.
            Set(gunMenu, "shopButton", s.shopButton);
            var free = new GameObject("FreeMoney");
            free.SetActive(false); // not pressed here
            Set(gunMenu, "freeMoneyRewardedAdButton", free.AddComponent<CFreeMoneyRewardedAdButton>());
            int coins = (int)zk.GetCoins();
            gunGo.SetActive(true);
            // This simulates the game coming back from the store, which is when the gun select
            // checks the pending install.
            gunGo.SendMessage("OnApplicationPause", false);
            Step(20);
            Assert.Null(s.menuManager.GetActualPopUp());
            Assert.Equal(coins, (int)zk.GetCoins());
            // Promo.Installing is still set and no Promo.Rewarded key has been written for the
            // app.
            Assert.Equal("com.solvotix.farm", PlayerPrefs.GetString("Promo.Installing")); // still waiting, not rewarded
            Assert.Equal(0, PlayerPrefs.GetInt("Promo.Rewarded.com.solvotix.farm", 0));

            // once installed, the menu shows the reward popup: closing it adds the reward once
            gunMenu.ShowRewardMenu();
            Step(3);
            Assert.Same(popup, s.menuManager.GetActualPopUp());
            // Showing the popup pays nothing; the coins are added only when it closes.
            Assert.Equal(coins, (int)zk.GetCoins());
            s.menuManager.CloseCurrentPopup();
            Step(3);
            Assert.Null(s.menuManager.GetActualPopUp());
            Assert.Equal(coins + reward, (int)zk.GetCoins());
            // A second close, with no popup open, leaves the coins unchanged.
            s.menuManager.CloseCurrentPopup();
            Step(3);
            Assert.Equal(coins + reward, (int)zk.GetCoins());
            AssertNoExceptions();
        }
    }
}
