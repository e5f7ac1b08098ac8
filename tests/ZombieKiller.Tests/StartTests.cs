/*
 * Builds the loading scene as the game would and checks the start-up path. A first boot saves a
 * new game and goes to the tutorial, and a later boot loads that save into the main menu. An
 * outdated version stops at the download panel, and pause, quit, reset and old save formats keep
 * or rebuild the save file. StartTest holds the shared harness: it records logged errors, boots by
 * stepping frames until the active scene leaves Loading, restarts by clearing every object while
 * the data folder stays, and writes promo replies to a local file.
 */
using System.Collections.Generic;
using System.IO;
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    // The loading scene as the host example builds it, and restarts of the game in one process.
    public abstract class StartTest : WorldTest, System.IDisposable
    {
        /// <summary>
        /// Distinct progress texts seen during Boot, in order; a text equal to the last one
        /// recorded is not added again.
        /// </summary>
        protected readonly List<string> progress = new List<string>();
        /// <summary>
        /// Only messages logged as LogType.Error; warnings and other log types are ignored.
        /// </summary>
        protected readonly List<string> errors = new List<string>();
        /// <summary>
        /// Set by each Boot, so it refers to the panel of the latest loading scene.
        /// </summary>
        protected GameObject newVersionPanel;

        protected StartTest()
        {
            // The handler is on a static event, so Dispose must remove it; otherwise every
            // finished test would keep collecting errors into its own list.
            Application.logMessageReceived += OnError;
        }

        private void OnError(string c, string s, LogType t) { if (t == LogType.Error) errors.Add(c); }

        /// <summary>
        /// Because the class lists System.IDisposable again, a call through the interface reaches
        /// this method even though it hides the base Dispose. It unhooks the logger first, then
        /// runs the base cleanup.
        /// </summary>
        public new void Dispose()
        {
            Application.logMessageReceived -= OnError;
            base.Dispose();
        }

        /// <summary>
        /// Read anew on every use, so after Restart or a reset it gives the current instance rather
        /// than one that has been destroyed.
        /// </summary>
        protected static CZombieKiller ZK => CSingleton<CZombieKiller>.Instance;

        // Builds the loading scene's root, steps until the next scene is active; returns its name.
        protected string Boot(int frames = 30)
        {
            // One frame after the scene loads, the root is built while inactive. The private
            // fields set below are then in place before the loading component wakes, and
            // activating the root starts the load.
            SceneManager.LoadScene("Loading");
            Step(1);
            GameObject root = new GameObject("GameLoading");
            root.SetActive(false);
            CGameLoading loading = root.AddComponent<CGameLoading>();
            Text text = new GameObject("Progress").AddComponent<Text>();
            text.transform.SetParent(root.transform, false);
            newVersionPanel = new GameObject("NewVersion");
            newVersionPanel.transform.SetParent(root.transform, false);
            newVersionPanel.SetActive(false);
            Set(loading, "progressInfo", text);
            Set(loading, "newVersionDowndload", newVersionPanel);
            root.SetActive(true);
            // The loop ends as soon as another scene is active or the frame budget runs out. A
            // version check that holds the game in Loading therefore makes Boot return "Loading".
            for (int i = 0; i < frames && SceneManager.GetActiveScene().name == "Loading"; i++)
            {
                Step(1);
                if (text.text != "" && (progress.Count == 0 || progress[progress.Count - 1] != text.text)) progress.Add(text.text);
            }
            return SceneManager.GetActiveScene().name;
        }

        // The process ends and starts again: every object gone, the data folder kept.
        protected static void Restart()
        {
            Clear();
            Step(1);
        }

        protected string SavePath => Path.Combine(dataPath, "save.dat");

        /// <summary>
        /// Writes a promo file with one app entry and the given JSON inside settings, then points
        /// the promo manager at it with a file URL and returns the path.
        /// </summary>
        protected string PromoReply(string settingsJson)
        {
            string file = Path.Combine(dataPath, "promo.xml");
            File.WriteAllText(file, "<xml><list><app><name>Other</name><bundleid>com.other.game</bundleid><url>file:///none</url></app></list>"
                + "<settings>" + settingsJson + "</settings></xml>");
            Set(CPromoManager.Instance, "promoUrl", "file://" + file);
            return file;
        }
    }

    public class StartTests : StartTest
    {
        [Fact]
        public void Boot_saves_a_new_game_into_the_tutorial_then_loads_the_save_into_the_main_menu()
        {
            // A first boot with no save creates one with 500 coins and enters the tutorial mode;
            // the progress text starts at 50% and ends above it.
            Assert.Equal("Game", Boot());
            Assert.True(File.Exists(SavePath));
            Assert.Equal(500, (int)ZK.GetCoins());
            Assert.Equal(EGameModeType.FirstChurchTutorial, ZK.gameModeType);
            Assert.Equal("50%", progress[0]);
            Assert.True(int.Parse(progress[progress.Count - 1].TrimEnd('%')) > 50, string.Join(",", progress));

            // One level up and the new coin count are saved, so the second boot must read them
            // back as day 2 in normal mode.
            ZK.LevelIncrement();
            ZK.SetCoins(1234);
            ZK.SaveGame();
            Restart();

            Assert.Equal("MainMenu", Boot());
            Assert.Equal(1234, (int)ZK.GetCoins());
            Assert.Equal(2, ZK.GetPlayerData().GetDay());
            Assert.Equal(EGameModeType.Normal, ZK.gameModeType);
            Assert.True(ZK.playedInitialTutorial);
            AssertNoExceptions();
        }

        [Fact]
        public void Outdated_version_shows_the_download_panel_and_its_button_opens_the_store()
        {
            // The version is checked on the second boot, after a restart; that boot stays in
            // Loading with the download panel shown.
            PromoReply("{\"minimalVersion\":\"2.0\"}");
            Boot();
            Restart();

            Assert.Equal("Loading", Boot());
            Assert.True(newVersionPanel.activeSelf);
            Call(Object.FindObjectOfType<CGameLoading>(), "button_DowndloadNewVersion");
            Assert.Equal(CSolvoTix.GetGooglePlayURL(), Application.lastOpenedUrl);
            Assert.Contains(Application.identifier, Application.lastOpenedUrl);
            AssertNoExceptions();
        }

        [Fact]
        public void Pause_and_quit_save_the_game()
        {
            CZombieKiller zk = ZK;
            zk.SetCoins(777);
            // Pausing saves at once but resuming does not, so the 888 set before resuming reaches
            // the disk only on quit.
            zk.gameObject.SendMessage("OnApplicationPause", true);
            Assert.Equal(777, (int)new CSaveLoadController().LoadData().coins);

            zk.SetCoins(888);
            zk.gameObject.SendMessage("OnApplicationPause", false);
            Assert.Equal(777, (int)new CSaveLoadController().LoadData().coins);
            zk.gameObject.SendMessage("OnApplicationQuit");
            Assert.Equal(888, (int)new CSaveLoadController().LoadData().coins);
            AssertNoExceptions();
        }

        [Fact]
        public void Reset_all_game_data_starts_a_new_game_in_the_main_menu()
        {
            CZombieKiller old = ZK;
            // The four managers are captured now so the test can check afterwards that the reset
            // destroyed each of them.
            MonoBehaviour[] others = { CPromoManager.Instance, COnlineSettings.Instance, CGoogleAnalyticsZK.Instance, CTranslation.Instance };
            old.SetCoins(5);
            old.LevelIncrement();
            old.SaveGame();
            PlayerPrefs.SetInt("PlayedInitialTutorial", 1);
            File.WriteAllText(Path.Combine(dataPath, "other.txt"), "x");

            // Two frames after the reset, the old objects are gone and the PlayerPrefs key and the
            // unrelated file in the data folder are deleted. A fresh save with 500 coins at level
            // 0 has been written, and the main menu is active.
            CSaveLoadController.ResetGameData();
            Step(2);

            Assert.True(old == null);
            Assert.All(others, o => Assert.True(o == null, o?.GetType().Name));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.False(PlayerPrefs.HasKey("PlayedInitialTutorial"));
            Assert.False(File.Exists(Path.Combine(dataPath, "other.txt")));
            CPlayerData saved = new CSaveLoadController().LoadData();
            Assert.Equal(500, (int)saved.coins);
            Assert.Equal(0, (int)saved.level);
            Assert.Equal(500, (int)ZK.GetCoins());
            Assert.Equal("Level completed", CTranslation.Instance.GetText("MainGame.LevelCompleted")); // recreated on use
            Assert.NotNull(CPromoManager.Instance);
            AssertNoExceptions();
        }

        /// <summary>
        /// Writes a save as length-prefixed strings and 32-bit ints in the given order; each extra
        /// value must be an int or a string, or the cast fails.
        /// </summary>
        private void WriteSave(string version, int level, int coins, string weapons, params object[] rest)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(SavePath)))
            {
                bw.Write(version);
                bw.Write(level);
                bw.Write(coins);
                bw.Write(weapons);
                foreach (object o in rest)
                    if (o is int i) bw.Write(i); else bw.Write((string)o);
            }
        }

        [Fact]
        public void Older_saves_are_migrated_to_the_latest_version()
        {
            // The weapon entry "id:True,3,2,1,4;" marks the shotgun as unlocked, with damage level
            // 3 (the first number) and reloading level 4 (the fourth number).
            WriteSave("2.5", 7, 999, (int)EWeaponId.Shotgun + ":True,3,2,1,4;");
            CPlayerData data = ZK.GetPlayerData();
            Assert.Equal(7, (int)data.level);
            Assert.Equal(999, (int)data.coins);
            CPlayerWeaponData shotgun = ZK.weaponDataManager.GetPlayerWeaponData(EWeaponId.Shotgun);
            Assert.True(shotgun.unlocked);
            Assert.Equal(3, shotgun.levelDamage);
            Assert.Equal(4, shotgun.levelReloading);
            // Migration fills the weapon and shop lists to the configured lengths and adds later
            // fields, so a 2.5 save gains testing dimension 1 and eight hint groups. Saving
            // afterwards writes version 2.9.
            Assert.Equal(ZK.configPlayerWeapon.Length, data.weapons.Count);
            Assert.Equal((EGameTestingDimension)1, data.gameTestingDimension);
            Assert.Equal(ZK.configShopItems.Length, data.shopItems.Count);
            Assert.Equal(8, data.hintGroupsComplete.Count);
            ZK.SaveGame();
            using (BinaryReader br = new BinaryReader(File.OpenRead(SavePath))) Assert.Equal("2.9", br.ReadString());
            Restart();

            // 2.8 keeps its shop items; 1.0 resets the game
            WriteSave("2.8", 3, 50, "", 2, (int)EShopItemID.Grenade + ":4;");
            // In the 2.8 layout, an int for the testing dimension follows the weapons string, and
            // then the shop items come as "id:count;".
            Assert.Equal(4, ZK.shopItemDataManager.GetPlayerShopItemData(EShopItemID.Grenade).count);
            Assert.Equal((EGameTestingDimension)2, ZK.GetPlayerData().gameTestingDimension);
            Restart();

            // Getting ZK loads this save. Two frames later that instance is destroyed and the next
            // one starts from 500 coins at level 0.
            WriteSave("1.0", 9, 3, "");
            CZombieKiller first = ZK;
            Step(2);
            Assert.True(first == null);
            Assert.Equal(500, (int)ZK.GetCoins());
            Assert.Equal(0, (int)ZK.GetPlayerData().level);
            AssertNoExceptions();
        }

        [Fact]
        public void Coins_level_day_and_day_rewards()
        {
            CZombieKiller zk = ZK;
            zk.SetCoins(321);
            Assert.Equal(321, (int)zk.GetCoins());
            Assert.Equal(1, zk.GetPlayerData().GetDay());
            // At level 0 (day 1) the reward is 100 and the bonus is half of it, 50; at level 1
            // (day 2) they are 110 and 55.
            Assert.Equal(100, zk.GetRewardForCurrentLevel());
            Assert.Equal(50, zk.GetRewardBonusForCurrentLevel());

            zk.LevelIncrement();
            zk.LevelIncrement();
            zk.LevelDecrement();
            Assert.Equal(2, zk.GetPlayerData().GetDay());
            Assert.Equal(110, zk.GetRewardForCurrentLevel());
            Assert.Equal(55, zk.GetRewardBonusForCurrentLevel());

            // One past the last row of the day-reward table, each of the two lookups returns 0 and
            // logs an Index out of bounds error. The count of 2 is checked before the negative
            // level is tried.
            int rows = Get<CDayRewards>(zk, "configDayRewards").rows.Length;
            Assert.Equal(0, zk.GetRewardForLevel(rows));
            Assert.Equal(0, zk.GetRewardBonusForLevel(rows));
            Assert.Equal(2, errors.FindAll(e => e.Contains("Index out of bounds")).Count);
            Assert.Equal(0, zk.GetRewardForLevel(-2));
            AssertNoExceptions();
        }
    }
}
