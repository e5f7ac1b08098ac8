using System.IO;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class PromoTests : WorldTest
    {
        /// <summary>
        /// The reply has two app entries. The first has a name padded with spaces, a store URL and
        /// a more-games URL; the second has only a bundle id. This lets the parser test check
        /// trimming and missing fields.
        /// </summary>
        private const string Reply = "<xml><list><app><name> Farm Hero </name><bundleid>com.solvotix.farm</bundleid><url>https://store/farm</url>" +
            "<urlMoreGames>https://store/more</urlMoreGames></app><app><bundleid>com.solvotix.cars</bundleid></app></list>" +
            "<settings>{\"adsEnabled\":false}</settings></xml>";

        // The promo server: a reply file that CPromoManager's promoUrl points at.
        private string Serve(string reply)
        {
            // Every call overwrites the same file, so a test can serve only one reply.
            string path = Path.Combine(dataPath, "promo.xml");
            File.WriteAllText(path, reply);
            return "file://" + path;
        }

        [Fact]
        public void Parser_reads_apps_and_settings_and_refuses_bad_replies()
        {
            var parser = new CLinqPromoResponseParser();
            CPromoManager.Response r = parser.ParseResponse(Reply);
            Assert.Equal(2, r.appInfos.Count);
            // The spaces around the name in the reply are trimmed.
            Assert.Equal("Farm Hero", r.appInfos[0].name);
            Assert.Equal("com.solvotix.farm", r.appInfos[0].bundleId);
            Assert.Equal("https://store/more", r.appInfos[0].urlMoreGames);
            // A missing url element gives an empty string, not null.
            Assert.Equal("", r.appInfos[1].url);
            Assert.Equal("{\"adsEnabled\":false}", r.settingsJson);

            // A bad reply gives null, never a partly filled Response. The refused cases are: empty
            // text, truncated XML, a DTD declaration, the wrong root element, no list, and an app
            // without a bundle id.
            Assert.Null(parser.ParseResponse(""));
            Assert.Null(parser.ParseResponse("<xml><list><app>"));
            Assert.Null(parser.ParseResponse("<!DOCTYPE xml [<!ENTITY e \"x\">]><xml><list/></xml>"));
            Assert.Null(parser.ParseResponse("<root><list/></root>"));
            Assert.Null(parser.ParseResponse("<xml><settings/></xml>"));
            Assert.Null(parser.ParseResponse("<xml><list><app><name>No id</name></app></list></xml>"));
        }

        private sealed class Menu
        {
            public MenuScene scene;
            public CZKPromoManager promo;
            public CMenuPopupZK popup;
        }

        // The main menu as its scene holds it, with the promo popup (id 8) and the promo manager; the promo server replies `reply`.
        private Menu BuildMenu(string reply)
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            // The player counts as having played and is on level 5 before the menu or promo
            // component exists.
            zk.hasPlayed = true;
            zk.GetPlayerData().level = 5;
            Set(CPromoManager.Instance, "promoUrl", Serve(reply));

            var m = new Menu();
            var go = new GameObject("Promo");
            go.SetActive(false);
            m.promo = go.AddComponent<CZKPromoManager>();
            m.promo.headerText = go.AddComponent<Text>();
            m.promo.imageApp = new GameObject("image").AddComponent<Image>();
            m.scene = MenuScene.Build();
            m.scene.controller.promoManager = m.promo;
            m.popup = new GameObject("PopupPromo", typeof(RectTransform)).AddComponent<CMenuPopupZK>();
            // The private id is set by reflection so the menu manager knows this popup as the
            // promo popup.
            Set(m.popup, "id", EGameMenuId.Promo);
            m.scene.menuManager.AddPopup(m.popup, false);
            go.SetActive(true);
            return m;
        }

        [Fact]
        public void Cross_promo_popup_shows_the_app_and_install_opens_its_store()
        {
            Menu m = BuildMenu(Reply);
            // By 3 frames the reply has been loaded and parsed and the header filled, but the
            // popup is not open yet; it opens within the next 12 frames.
            Step(3);
            Assert.Equal("Farm Hero", CPromoManager.Instance.PromoAppInfo.Name);
            Assert.Equal("{\"adsEnabled\":false}", CPromoManager.Instance.SettingsJson);
            Assert.EndsWith("Farm Hero", m.promo.headerText.text);
            Assert.Null(m.scene.menuManager.GetActualPopUp());
            Step(12);
            Assert.Same(m.popup, m.scene.menuManager.GetActualPopUp());

            // Installation opens urlMoreGames rather than url, and stores the bundle id under
            // Promo.Installing.
            m.promo.StartInstalation();
            Assert.Equal("https://store/more", Application.lastOpenedUrl);
            Assert.Equal("com.solvotix.farm", PlayerPrefs.GetString("Promo.Installing"));
            Assert.False(m.promo.CheckAppInstallFinished()); // not installed on this platform
            AssertNoExceptions();
        }

        [Fact]
        public void Offline_promo_reply_shows_no_popup_and_rearms_the_timer()
        {
            // A reply that is not the expected XML makes the parser return null.
            Menu m = BuildMenu("<html>offline</html>");
            Step(15);
            Assert.Null(CPromoManager.Instance.PromoAppInfo);
            Assert.Null(m.scene.menuManager.GetActualPopUp());
            Assert.True(m.promo.IsRunning); // the event timer is re-armed
            AssertNoExceptions();
        }
    }
}
