/*
 * Covers special rounds and the church crowd. The spectator test creates 200 CSpectator animators
 * with a fixed random seed, then measures when each one's reaction first changes and how often
 * each reaction appears. The bonus-round tests load a level with a cutscene intro and check that
 * the waves are held and the player camera is off until the intro ends. Above level 20 a skip is
 * offered and works; up to level 20 only the clip's end event ends the intro. The priest and
 * spider scenes, played on boss level 9, disable and then restore the controls. The church
 * tutorial has its own skip. A finished cutscene's camera controller is destroyed, which Unity's
 * == null shows.
 */
using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class SpecialRoundTests : WorldTest
    {
        [Fact]
        public void Spectators_react_every_2_5_to_3_s_by_the_stated_odds()
        {
            // The fixed seed makes the reaction rolls the same on every run.
            Random.InitState(7);
            var crowd = new List<Animator>();
            // Change times are measured from when the crowd was created.
            float born = Time.time;
            for (int i = 0; i < 200; i++)
            {
                var go = new GameObject("spectator");
                crowd.Add(go.AddComponent<Animator>());
                go.AddComponent<CSpectator>();
            }
            // After 0.6 s every spectator has entered state 1.
            Step(1, 0.6f);
            Assert.Equal(1f, crowd[0].GetFloat("State"));
            // A new reaction is rolled 2.5 to 3 s after the last (a repeated one shows no change until the next roll).
            var start = crowd.ConvertAll(a => (a.GetFloat("ReactX"), a.GetFloat("ReactY")));
            // A 0 entry means no change was seen in the window.
            var firstChange = new float[crowd.Count];
            // 60 steps of 0.1 s give a 6 s window.
            for (int s = 0; s < 60; s++)
            {
                Step(1, 0.1f);
                for (int i = 0; i < crowd.Count; i++)
                    if (firstChange[i] == 0 && (crowd[i].GetFloat("ReactX"), crowd[i].GetFloat("ReactY")) != start[i]) firstChange[i] = Time.time - born;
            }
            // Each first change falls in one of three cases. It lands on the first roll, 2.5 to 3
            // s with slack for 0.1 s steps. It lands on the second roll, at least 5 s, when the
            // first roll repeated the reaction. Or it does not happen in the window.
            Assert.All(firstChange, t => Assert.True(t == 0 || t >= 4.95f || (t >= 2.45f && t <= 3.25f), t.ToString()));
            var early = firstChange.Where(t => t > 0 && t < 4f).ToList();
            // Most of the 200 spectators change on the first roll, and their times spread across
            // the window.
            Assert.True(early.Count > 100 && early.Min() < 2.7f && early.Max() > 2.9f);
            var counts = new Dictionary<(float, float), int>();
            // 60 half-second steps with a sample every sixth step give one sample every 3 s, so 10
            // samples of 200 spectators make 2000 observations.
            for (int s = 0; s < 60; s++)
            {
                for (int i = 0; i < crowd.Count; i++)
                {
                    var r = (crowd[i].GetFloat("ReactX"), crowd[i].GetFloat("ReactY"));
                    if (s % 6 == 5) { counts[r] = counts.TryGetValue(r, out int n) ? n + 1 : 1; }
                }
                Step(1, 0.5f);
            }
            int total = 0; foreach (int n in counts.Values) total += n;
            // Idle1 30 %, Idle2 30 %, Clap 20 %, Happy 10 %, Sad 10 %
            Assert.InRange(counts[(0f, 0f)] / (float)total, 0.27f, 0.33f);
            Assert.InRange(counts[(0f, -1f)] / (float)total, 0.27f, 0.33f);
            Assert.InRange(counts[(0f, 1f)] / (float)total, 0.17f, 0.23f);
            Assert.InRange(counts[(1f, 0f)] / (float)total, 0.08f, 0.12f);
            Assert.InRange(counts[(-1f, 0f)] / (float)total, 0.08f, 0.12f);
            AssertNoExceptions();
        }

        [Fact]
        public void Bonus_round_intro_holds_the_waves_until_skipped_from_level_21_on_or_its_end_event()
        {
            CSingleton<CTranslation>.Instance.SetLanguage("en");
            // Level 30 with 3 prisoners is above 20, so the skip is offered.
            CGameController game = LevelBuilders.LoadLevel(30, 3, LevelBuilders.BuildEnemyPrefab(EEnemyType.Prisoner, typeof(CEnemyPrisoner), 3));
            CBonusRoundController bonus = game.specialRoundsManager.bonusRound;
            Button blackScreen = Get<Button>(bonus, "blackScreen");
            CBonusRoundCameraController clip = Object.FindObjectOfType<CBonusRoundCameraController>();
            Assert.NotNull(clip);
            // The wave controller waits while the intro clip shows, with the player and weapon
            // cameras off.
            Assert.True(game.enemyWaveController.startGameDelayed);
            Assert.False(game.fpsCamera.gameObject.activeSelf);
            Assert.False(game.weaponCamera.enabled);
            Text message = Get<Text>(game.hud.inGameMessage, "text");
            // 20 frames is 2 s, and the skip is not offered yet.
            Step(20);
            Assert.Empty(game.enemyManager.enemies);
            Assert.NotEqual("Skip intro", message.text);
            Step(6); // 2.5 s: the skip is offered
            Assert.True(game.hud.inGameMessage.gameObject.activeSelf);
            Assert.Equal("Skip intro", message.text);
            // Pressing the black screen hides the skip message at once.
            blackScreen.onClick.Invoke();
            Assert.False(game.hud.inGameMessage.gameObject.activeSelf);
            Step(21); // fade 2 s, then back to the player camera and the waves start
            // Unity's == null is true for the destroyed intro controller.
            Assert.True(clip == null);
            Assert.True(game.fpsCamera.gameObject.activeSelf);
            Assert.True(game.weaponCamera.enabled);
            Step(30);
            Assert.NotEmpty(game.enemyManager.enemies);
            AssertNoExceptions();
        }

        [Fact]
        public void Bonus_round_intro_up_to_level_20_offers_no_skip_and_its_end_event_starts_the_waves()
        {
            CSingleton<CTranslation>.Instance.SetLanguage("en");
            // Level 10 is at most 20, so no skip is offered.
            CGameController game = LevelBuilders.LoadLevel(10, 3, LevelBuilders.BuildEnemyPrefab(EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby), 3));
            CBonusRoundCameraController clip = Object.FindObjectOfType<CBonusRoundCameraController>();
            Step(40);
            Assert.NotEqual("Skip intro", Get<Text>(game.hud.inGameMessage, "text").text);
            // The press is ignored at this level, and the clip is still running 30 frames later.
            Get<Button>(game.specialRoundsManager.bonusRound, "blackScreen").onClick.Invoke();
            Step(30);
            Assert.True(clip != null);
            Assert.Empty(game.enemyManager.enemies);
            clip.SendMessage("animation_SwitchBackToPlayerCamera"); // the clip's end event
            Step(30);
            Assert.True(clip == null);
            Assert.True(game.fpsCamera.gameObject.activeSelf);
            Assert.NotEmpty(game.enemyManager.enemies);
            AssertNoExceptions();
        }

        [Fact]
        public void Priest_and_spider_scenes_turn_the_controls_off_and_back_on_after_their_length()
        {
            CGameController game = BossTestsKit.Fight(9);
            var hudPart = new GameObject("hud part");
            // An extra HUD part is registered so the test can see HUD pieces hidden and restored.
            Get<List<GameObject>>(game.hud, "hudComponents").Add(hudPart);
            var touch = Get<CFPSTouchController>(game.playerController, "touchController");
            string[] scenes = { "priest", "spider" };
            Component[] rounds = { game.specialRoundsManager.priestRound, game.specialRoundsManager.spiderRound };
            // These are the delays, in seconds, from the trigger to each scene, in the same order
            // as scenes.
            float[] delays = { 3f, 1f };
            for (int i = 0; i < 2; i++)
            {
                AnimationClip clip = Resources.Load<AnimationClip>("Art/" + scenes[i]);
                // Setting the clip length to 4 s fixes when the scene ends.
                clip.m_Length = 4f;
                Set(rounds[i], scenes[i] + "Animation", clip);
                Animator head = Get<Animator>(rounds[i], "playerHeadAnimator");
                game.hud.levelWelcome.bossWelcome.SetActive(true);
                game.enemyManager.TriggerGeneratingSleepingEnemies(); // the trigger wave cleared on level 9 / 79
                int frames = 0;
                // Frames are counted until the touch controls switch off, with a cap of 50 frames.
                // At 0.1 s a frame, frames / 10 is seconds.
                for (; touch.enabled && frames < 50; frames++) Step();
                Assert.InRange(frames / 10f, delays[i], delays[i] + 0.3f); // the scene starts 3 s (priest) / 1 s (spider) after the trigger
                Assert.False(touch.enabled || hudPart.activeSelf || game.playerController.weaponController.EnabledController);
                Step(15); // black screen faded in after 1 s: the head clip plays
                // The head animator's bool named after the scene turns on while its clip plays.
                Assert.True(head.GetBool(scenes[i]));
                Step(30); // 4.5 s
                Assert.False(head.GetBool(scenes[i]) || touch.enabled);
                Step(10); // clip length + 1 s = 5 s after the start
                Assert.True(touch.enabled && hudPart.activeSelf && game.playerController.weaponController.EnabledController);
                Assert.False(game.hud.levelWelcome.bossWelcome.activeSelf);
                // Level 79 sets up the spider scene for the second pass.
                LevelBuilders.SetLevel(79);
            }
            AssertNoExceptions();
        }

        [Fact]
        public void Church_tutorial_intro_holds_the_game_until_skipped()
        {
            // The tutorial mode must be set before loading so the level starts with the church
            // cutscene.
            CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.FirstChurchTutorial;
            CGameController game = LevelBuilders.LoadLevel(0, 3, LevelBuilders.BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy), 3));
            CTutorialRoundCameraController clip = Object.FindObjectOfType<CTutorialRoundCameraController>();
            GameObject black = Get<GameObject>(game.hud, "blackScreenTutorialCutscene");
            Assert.NotNull(clip);
            Assert.True(black.activeSelf);
            // The screen is kept awake during the cutscene and returned to the system setting
            // afterwards.
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            // The start of the tutorial cutscene is recorded in player prefs.
            Assert.True(CPlayerPrefsX.GetBool(CPlayerPrefsInfo.C_GA_START_CUTSCENE_TUTORIAL_CHURCH));
            Assert.False(game.fpsCamera.gameObject.activeSelf || Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Step(30);
            Assert.Empty(game.enemyManager.enemies);

            game.specialRoundsManager.tutorialRound.SkipCutScene(); // the black screen button
            // 19 frames is 1.9 s, just under the fade, so the cutscene controller still exists.
            Step(19);
            Assert.True(clip != null);
            Step(2); // after the 2 s fade: back to the player and the waves start
            Assert.True(clip == null);
            Assert.True(game.fpsCamera.gameObject.activeSelf && game.weaponCamera.enabled);
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.False(black.activeSelf);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
            // The start of the tutorial game is recorded once the cutscene ends.
            Assert.True(CPlayerPrefsX.GetBool(CPlayerPrefsInfo.C_GA_START_TUTORIAL_GAME_CHURCH));
            Step(30);
            Assert.NotEmpty(game.enemyManager.enemies);
            AssertNoExceptions();
        }
    }
}
