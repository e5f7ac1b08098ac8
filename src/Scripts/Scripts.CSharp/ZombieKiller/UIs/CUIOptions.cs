/*
 * Options menu that binds sliders to game settings and offers a confirmed game reset. Before the
 * menu activates, the sliders are loaded from the stored settings; the slider callbacks write
 * back, and the volume callback also updates the sound manager, turns the volume checkbox back on
 * and plays a throttled click. SetOptionsMenuTypeMainGame switches between showing the reset
 * button and showing the control orientation button. Reset opens the confirm dialog and, on yes,
 * wipes the save data and loads the loading scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
    // Zobrazi menu Options 
    /// </summary>
    public class CUIOptions : CMenuBaseZK
    {
		[Tooltip("Posuvnik citlivosti otaceni")]
		[SerializeField] private Slider sensitivitySlider;

		[Tooltip("Posuvnik citlivosti otaceni")]
		[SerializeField] private Slider volumeSlider;

        [Tooltip("Ref na reset button hry.")]
        [SerializeField] private GameObject resetGameButton;
        
        [Tooltip("Refference to game control orientation button.")]
        [SerializeField] private GameObject gameControlOrientationButton;

        [SerializeField] private CMenuCheckBox volumeCheckBox;

        private float lastSoundPlayed;
        /// <summary>
        /// Minimum number of frames between volume slider clicks, compared against Time.frameCount.
        /// </summary>
        private float soundrate = 5f;

        /// <summary>
        /// Zavola se pred otevrenim okna, slouzi k tomu aby se zjistilo jesetli se menu muze aktivovat nebo ne 
        /// </summary>
        public override bool OnBeforeActivate()
        {
	        if (sensitivitySlider != null)
		    {
				sensitivitySlider.value = CSingleton<CZombieKiller>.Instance.settings.TouchSensitivity;
			}

	        if (volumeSlider != null)
		    {
				volumeSlider.value = CSingleton<CZombieKiller>.Instance.settings.MasterVolume;
			}
            
	        return base.OnBeforeActivate();
        }

		private void Awake ()
	    {
		    CAssert.IsAssigned(resetGameButton);
		    CAssert.IsAssigned(gameControlOrientationButton);
		    CAssert.IsAssigned(sensitivitySlider);
			CAssert.IsAssigned(volumeSlider);
	    }

		public void button_CloseActualMenu()
		{
			CloseThisMenu();
		}

		/// <summary>
		/// Button pro resetovani ukladaciho slotu
		/// </summary>
		public void button_Reset()
		{
			ShowSavePopup
			(
				() =>
				{
					// Save data is wiped before the scene load so that the loading scene starts
					// from fresh data.
					CSaveLoadController.ResetGameData();
					UnityEngine.SceneManagement.SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.loadingSceneName);
					CDebug.Log("RESET GAME");

					// LoadScene takes effect only at the end of the frame, so closing the dialog
					// still runs on the current menu manager.
					manager.CloseCurrentMenu();
				},
				() =>
				{
					manager.CloseCurrentMenu();
				}
			);
		}

		private void ShowSavePopup(Action pOnYes, Action pOnNo)
		{
			// The menu opened with id 2 is cast to the confirm dialog type; any other type there
			// makes the cast throw.
			CMenuConfirmDialogZK menuConfirmDialog = (CMenuConfirmDialogZK)manager.OpenMenu(2, false, true);
			menuConfirmDialog.InitAsConfirm
			(
				CSingleton<CTranslation>.Instance.GetText("MainMenu.Options.Reset.Dialog"),

				() =>
				{
					// Either callback may be null, in which case that choice only closes through
					// the dialog itself.
					if (pOnYes != null)
					{
						pOnYes();
					}
				},

				() =>
				{
					if (pOnNo != null)
					{
						pOnNo();
					}
				}
			);
		}

		public void slider_SensitivityMove (float value)
		{
			CSingleton<CZombieKiller>.Instance.settings.TouchSensitivity = value;
		}

		public void slider_SoundVolumeMove (float value)
		{
			CSingleton<CZombieKiller>.Instance.settings.MasterVolume = value;
			CSingleton<CZombieKiller>.Instance.soundManager.MasterVolume = value;

			// Moving the volume slider switches the volume checkbox back on if it was off.
			if (!volumeCheckBox.isOn)
			{
				volumeCheckBox.isOn = true;
				volumeCheckBox.RefreshState();
			}

			// Example: with soundrate 5, a click at frame 100 stores 105, so the next click needs
			// a frameCount above 110; the effective gap is twice soundrate.
			if (Time.frameCount > lastSoundPlayed + soundrate)
			{
				CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.StandartButton);
				lastSoundPlayed = Time.frameCount + soundrate;
			}
		}

        public void SetOptionsMenuTypeMainGame(bool pMainGame)
        {
            // In the game the reset button is hidden and the orientation button is shown;
            // elsewhere it is the other way round.
            if (pMainGame)
            {
                resetGameButton.SetActive(false);
                
                gameControlOrientationButton.SetActive(true);
            }
            else
            {
                resetGameButton.SetActive(true);

                gameControlOrientationButton.SetActive(false);
            }
        }
    }
}
