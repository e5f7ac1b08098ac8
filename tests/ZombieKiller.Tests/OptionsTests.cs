/*
 * Checks the options menu and the language and quality switch buttons against PlayerPrefs, the
 * game settings and the sound manager. The menu and its confirm dialog are assembled by hand under
 * a menu manager, with private fields set by name, then registered and opened through the manager.
 * The first test drives the sliders, the mute box and the reset flow, following each value into
 * PlayerPrefs, the master volume and the active scene. The switch buttons are built bare on one
 * object and stepped once so their text is filled before the presses.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class OptionsTests : WorldTest
    {
        /// <summary>
        /// Makes an empty UI child with a RectTransform under the given component's object, keeping
        /// local coordinates.
        /// </summary>
        internal static GameObject Child(Component parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // The options menu as the main menu scene holds it, with the confirm dialog beside it.
        internal static CUIOptions BuildOptions(CMenuManager manager, out CMenuConfirmDialogZK dialog, out CMenuCheckBox muteBox)
        {
            // The root starts inactive so that CUIOptions and all its fields are in place before
            // Unity runs its Awake and OnEnable when the root is activated at the end.
            var go = new GameObject("Options", typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(manager.transform, false);
            var options = go.AddComponent<CUIOptions>();
            Set(options, "id", EGameMenuId.Options);
            var sensitivity = Child(options, "sensitivity").AddComponent<Slider>();
            // A Slider's max defaults to 1, so without 100 here the sensitivity of 70 would be
            // clamped to 1; the volume slider keeps the 0 to 1 range, which fits 0.3.
            sensitivity.maxValue = 100f;
            Set(options, "sensitivitySlider", sensitivity);
            Set(options, "volumeSlider", Child(options, "volume").AddComponent<Slider>());
            Set(options, "resetGameButton", Child(options, "reset"));
            Set(options, "gameControlOrientationButton", Child(options, "orientation"));
            var box = Child(options, "mute");
            // The mute box follows the same order: it is deactivated while its Button,
            // CMenuCheckBox and on/off images are added, then activated.
            box.SetActive(false);
            box.AddComponent<Button>();
            muteBox = box.AddComponent<CMenuCheckBox>();
            Set(muteBox, "imageForOn", Child(muteBox, "on"));
            Set(muteBox, "imageForOff", Child(muteBox, "off"));
            box.SetActive(true);
            Set(options, "volumeCheckBox", muteBox);
            go.SetActive(true);

            // The dialog gets ok, no and close buttons, each a child with a Button stored under
            // the field of the same name, plus a Text for the message.
            dialog = MenuTests.AddMenu<CMenuConfirmDialogZK>(manager, "StandardPopup", EGameMenuId.StandardPopup);
            foreach (string field in new[] { "okButton", "noButton", "closeButton" })
            {
                var b = Child(dialog, field);
                b.AddComponent<Button>();
                Set(dialog, field, b);
            }
            Set(dialog, "content", Child(dialog, "content").AddComponent<Text>());
            return options;
        }

        [Fact]
        public void Options_sliders_and_mute_box_save_and_apply_and_reset_goes_back_to_loading()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            var manager = new GameObject("MenuManager").AddComponent<CMenuManagerZK>();
            CUIOptions options = BuildOptions(manager, out CMenuConfirmDialogZK dialog, out CMenuCheckBox muteBox);
            MenuTests.Register(manager, new CMenuBase[] { options, dialog }, new CMenuPopup[0]);
            // TouchSensitivity is set after Init and before the menu opens, so the slider's 70
            // proves the value is read on opening.
            manager.Init();
            zk.settings.TouchSensitivity = 70f;

            manager.OpenMenu((int)EGameMenuId.Options);
            Step(2);
            Assert.Equal(70f, Get<Slider>(options, "sensitivitySlider").value);
            Assert.Equal(zk.settings.MasterVolume, Get<Slider>(options, "volumeSlider").value);

            Call(options, "slider_SensitivityMove", 85f);
            Assert.Equal(85f, PlayerPrefs.GetFloat("Sensitivity")); // applied to the touch look in the game: see the pause menu test

            // Clicking the box unticks it and brings the sound manager's master volume to 0,
            // compared to three decimals.
            muteBox.GetComponent<Button>().onClick.Invoke();
            Step(1); // the mixer is set a frame later
            Assert.False(muteBox.isOn);
            Assert.Equal(0f, zk.soundManager.MasterVolume, 3);
            Call(options, "slider_SoundVolumeMove", 0.3f); // moving the volume turns the sound back on
            Step(1);
            Assert.True(muteBox.isOn);
            Assert.Equal(0.3f, zk.soundManager.MasterVolume, 3);
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("Master"));

            // In the main-game variant the reset button is hidden and the control orientation
            // button is shown.
            options.SetOptionsMenuTypeMainGame(true);
            Assert.False(Get<GameObject>(options, "resetGameButton").activeSelf);
            Assert.True(Get<GameObject>(options, "gameControlOrientationButton").activeSelf);

            // Reset: confirm dialog, No keeps the data, OK wipes it and goes back to the loading scene.
            zk.settings.Actualgun = 2;
            // Actualgun is saved under the ActualGun key: No must leave it at 2, and OK must
            // delete it. Reset opens the shared dialog, whose Text carries the question.
            options.button_Reset();
            Step(3);
            Assert.Equal("Reset all game data?", dialog.GetComponentInChildren<Text>().text);
            Get<GameObject>(dialog, "noButton").GetComponent<Button>().onClick.Invoke();
            Step(3);
            Assert.Equal(2, PlayerPrefs.GetInt("ActualGun"));
            options.button_Reset();
            Step(3);
            Get<GameObject>(dialog, "okButton").GetComponent<Button>().onClick.Invoke();
            Step(3);
            Assert.False(PlayerPrefs.HasKey("ActualGun"));
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            AssertNoExceptions();
        }

        [Fact]
        public void Options_language_and_quality_switches_save_and_apply()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            var host = new GameObject("switches");
            var language = host.AddComponent<CLanguageButton>();
            Set(language, "componentTexts", new[] { "English", "Čeština" });
            var quality = host.AddComponent<CQualityButton>();
            Set(quality, "componentTexts", new[] { "Low", "Medium", "High" });
            var qualityText = Child(quality, "text").AddComponent<Text>();
            Set(quality, "componentText", qualityText);
            // One step lets the quality button fill its text, which reads Medium before any press.
            Step(1);
            Assert.Equal("Medium", qualityText.text);

            // One press saves Language as 2 and switches the translation to cs; a second press
            // returns to en, so the two names cycle.
            language.button_Next();
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.Equal("cs", CSingleton<CTranslation>.Instance.CurrentLanguage);
            language.button_Next();
            Assert.Equal("en", CSingleton<CTranslation>.Instance.CurrentLanguage);

            // Next moves from Medium to High and stores index 2 both in the settings and in
            // PlayerPrefs.
            quality.button_Next();
            Assert.Equal("High", qualityText.text);
            Assert.Equal(2, zk.settings.Quality);
            Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
            AssertNoExceptions();
        }
    }
}
