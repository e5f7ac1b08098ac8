/*
 * Drives the level-select map of a built menu scene. After advancing the player's progress, it
 * reads the visible level views and checks each view's label, finished mark, button state and
 * position against the level it holds. It then scrolls the content and fires the scroll event to
 * show that views are reused for later levels. The second test presses Play from the map: at the
 * start it expects a switch to the "Game" scene, and with progress at the level count it expects
 * no scene load and the next-update dialog instead. Both tests build with MenuScene.Build and then
 * Step so the scene can start.
 */
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class LevelMapTests : WorldTest
    {
        /// <summary>
        /// Only views whose own GameObject is active count as shown. Passing true also returns
        /// inactive children, so parked views are found and then filtered out here.
        /// </summary>
        static CLevelView[] Shown(MenuScene s) =>
            s.levelSelect.GetComponentsInChildren<CLevelView>(true).Where(v => v.gameObject.activeSelf).ToArray();

        /// <summary>
        /// Reads the non-public Level property through reflection on the generic base closed over
        /// CLevel, because the test needs the level a view currently holds. If that property is
        /// renamed, GetProperty returns null and the GetValue call throws.
        /// </summary>
        static CLevel LevelOf(CLevelView v) => (CLevel)typeof(SolvoTix.CLevelView<CLevel>)
            .GetProperty("Level", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(v);

        [Fact]
        public void Map_lays_out_levels_with_marks_and_recycles_views_while_scrolling()
        {
            // Nine increments make index 9 the player's current level, so levels 0 to 8 count as
            // finished.
            for (int i = 0; i < 9; i++) CSingleton<CZombieKiller>.Instance.GetPlayerData().LevelIncrement();
            var s = MenuScene.Build();
            // Two frames let the map build and place its views before they are read.
            Step(2);
            var shown = Shown(s);
            Assert.NotEmpty(shown);
            var boss = shown.Single(v => LevelOf(v).Number == 9); // day 10: the first boss, the player's level
            Assert.Equal("BOSS", Get<Text>(boss, "text").text);
            Assert.True(Get<Button>(boss, "button").interactable);
            // Any lower level is finished: its label is its one-based day number, so index 3 shows
            // "4", and its finished image is enabled.
            var done = shown.First(v => LevelOf(v).Number < 9);
            Assert.Equal((LevelOf(done).Number + 1).ToString(), Get<Text>(done, "text").text);
            Assert.True(Get<Image>(done, "finishedImage").enabled);
            var later = shown.Single(v => LevelOf(v).Number == 10); // day 11: a bonus arena, not yet playable
            Assert.Equal("ARENA", Get<Text>(later, "text").text);
            Assert.False(Get<Button>(later, "button").interactable);
            var config = s.controller.levelSelectMapConfig;
            // The boss view must sit where the map config places point 9, so the layout and the
            // config have to agree.
            Assert.Equal((Vector3)config.GetPositionOfPointInContent(9), Get<RectTransform>(boss, "rectTransform").localPosition);

            // scroll far right: views leave on the left and come back as later levels
            var seen = new System.Collections.Generic.HashSet<int>();
            var content = Get<RectTransform>(s.levelSelect, "scrollViewContent");
            for (int i = 0; i < 60; i++)
            {
                // Each of the 60 passes moves the content 100 units left and fires the scroll
                // event directly, so the map updates its views within the same pass.
                content.localPosition += new Vector3(-100, 0, 0);
                Get<ScrollRect>(s.levelSelect, "scrollRect").onValueChanged.Invoke(Vector2.zero);
                seen.UnionWith(Shown(s).Select(v => LevelOf(v).Number));
            }
            // After scrolling, every view left on screen holds a level after the boss level.
            Assert.True(Shown(s).Min(v => LevelOf(v).Number) > 9);
            // Fewer view objects exist than the distinct levels seen, which is only possible if
            // views were reused for new levels.
            Assert.True(s.levelSelect.GetComponentsInChildren<CLevelView>(true).Length < seen.Count);
            AssertNoExceptions();
        }

        [Fact]
        public void Play_starts_the_days_level_and_past_the_last_level_shows_the_next_update_dialog()
        {
            var s = MenuScene.Build();
            Step(2);
            // Pressing Play at the start loads the Game scene and sets hasPlayed; Clear runs
            // before the second half builds a fresh menu scene.
            s.mapMenu.button_PlayGame();
            Step(2);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.True(s.zk.hasPlayed);
            Clear();

            var data = CSingleton<CZombieKiller>.Instance.GetPlayerData();
            while (data.GetLevel() < 175) data.LevelIncrement();
            s = MenuScene.Build();
            Step(2);
            // The active scene's handle is kept so the test can tell whether another scene became
            // active.
            int loads = 0, game = SceneManager.GetActiveScene().handle;
            // Counts every sceneLoaded event while Play is handled. The handler is removed
            // afterwards so that loads in later tests are not counted.
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> count = (scene, mode) => loads++;
            SceneManager.sceneLoaded += count;
            s.mapMenu.button_PlayGame();
            Step(5);
            SceneManager.sceneLoaded -= count;
            Assert.Equal(0, loads); // no new load
            Assert.Equal(game, SceneManager.GetActiveScene().handle);
            Assert.True(s.dialog.gameObject.activeSelf);
            // The dialog text only has to begin with the translated next-update message.
            Assert.StartsWith(CTranslation.Instance.GetText("GunSelect.Message.NextUpdate"), Get<Text>(s.dialog, "content").text);
            AssertNoExceptions();
        }
    }
}
