/*
 * Tests for two in-game menu actions. The first runs a level with ambient sounds and an enemy,
 * opens the pause menu with the back key and quits the mission. It then checks that the sounds
 * stop, the enemy is deactivated, the ads black screen is shown, the weapon controller is disabled
 * and the main menu loads a few steps later, with no "No audio clip" warning. The second builds a
 * control-orientation button by hand and steps it through both orientations. It checks the label,
 * the saved preference and the mirrored shot button on the HUD.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class PauseTests : WorldTest
    {
        [Fact]
        public void Pause_quit_mission_clears_the_level_blacks_the_screen_and_goes_to_the_main_menu()
        {
            // Warnings are collected from before the level starts, so warnings logged during
            // set-up, pause and quit all count in the final check.
            var warnings = new System.Collections.Generic.List<string>();
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
            // logMessageReceived is a static event, so the handler stays subscribed across tests
            // until it is removed further down.
            Application.logMessageReceived += log;
            CGameController game = StartLevel(10, 1, BuildEnemyPrefab(EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby)));
            // Sixty steps give the level time to start its ambients and spawn an enemy, which the
            // next asserts need.
            Step(60);
            // The same AudioSource references are kept so that, after the quit, the check can be
            // made on the very sources that were playing.
            var ambients = Get<System.Collections.Generic.List<AudioSource>>(game.mapController, "ambients");
            AudioSource ambient3D = Get<AudioSource>(game.mapController.GetComponentInChildren<CPlayAmbient3DSound>(), "cacheSoundAudioSource");
            Assert.Equal(new[] { "Forest2D", "Crows2D", "Generator3D" }, new[] { ambients[0].clip.name, ambients[1].clip.name, ambient3D.clip.name });
            Assert.True(ambients.TrueForAll(a => a.isPlaying) && ambient3D.isPlaying);
            Assert.NotEmpty(game.enemyManager.enemies);
            // The enemy's GameObject is held now, because after the quit it is only reachable
            // through this reference.
            GameObject enemy = game.enemyManager.enemies[0].gameObject;
            game.menuManager.OnSetKeyEscape(); // back key: pause menu
            Step(2);
            Assert.True(game.isGamePaused);
            CUIPausaMenu pause = game.menuManager.GetComponentInChildren<CUIPausaMenu>();

            // The checks below run before any further Step, so they describe the state right after
            // the call; the scene change is only expected after Step(3).
            pause.button_QuitMission(); // no interstitial ready: straight back to the menu
            Assert.False(ambients.Exists(a => a.isPlaying) || ambient3D.isPlaying);
            Assert.False(enemy.activeSelf);
            Assert.True(Get<Image>(game.hud, "blackScreenAds").gameObject.activeSelf);
            Assert.False(game.playerController.weaponController.enabled);
            Assert.True(CSingleton<CZombieKiller>.Instance.IsComingFromGame());
            Step(3);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Application.logMessageReceived -= log;
            Assert.DoesNotContain(warnings, w => w.StartsWith("No audio clip"));
            AssertNoExceptions();
        }

        [Fact]
        public void Options_control_orientation_switch_saves_and_mirrors_the_hud_controls()
        {
            CGameController game = BuildGameScene();
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            // The object is built inactive and its private fields are set before activation, so
            // the component first runs with its text and labels already in place.
            var go = new GameObject("ControlOrientation");
            go.SetActive(false);
            var orientation = go.AddComponent<CGameControlOrientationButton>();
            var text = go.AddComponent<Text>();
            Set(orientation, "componentText", text);
            Set(orientation, "componentTexts", new[] { "Left", "Right" });
            // Activation alone is expected to fill the label from the current setting, which the
            // next assert checks.
            go.SetActive(true);
            Assert.Equal(zk.settings.ControlOrientation.ToString(), text.text);
            var shot = Get<RectTransform>(game.hud, "rectShotButton");

            // The setting is changed directly, and the object is toggled off and on so the label
            // is refreshed from it before button_Next is pressed.
            zk.settings.ControlOrientation = CGameSettings.EControlOrientation.Left;
            go.SetActive(false);
            go.SetActive(true);
            // From Left, Next is expected to give Right. The choice is saved under the
            // "ControlOrientation" key as 2, and the shot button is anchored at (1,0) and flipped
            // with an x scale of -1.
            orientation.button_Next();
            Assert.Equal("Right", text.text);
            Assert.Equal(2, PlayerPrefs.GetInt("ControlOrientation"));
            Assert.Equal(new Vector2(1, 0), shot.anchorMin);
            Assert.Equal(-1f, shot.localScale.x);

            // A second Next wraps back to Left, which restores anchorMin (0,0) and an x scale of
            // 1.
            orientation.button_Next();
            Assert.Equal(CGameSettings.EControlOrientation.Left, zk.settings.ControlOrientation);
            Assert.Equal(new Vector2(0, 0), shot.anchorMin);
            Assert.Equal(1f, shot.localScale.x);
            AssertNoExceptions();
        }
    }
}
