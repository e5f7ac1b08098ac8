/*
 * Shows one translated dialog line with the speaker's avatar and optional voice sound. It
 * remembers the translation key so that a language change can re-translate the visible text. The
 * panel subscribes to the language event in Awake and unsubscribes in OnDestroy.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
	public class CCutSceneTalkPanel : CExtendedMonoBehaviour {

		int startDialog = Animator.StringToHash ("StartDialog");
		int endDialog = Animator.StringToHash ("EndDialog");

		[SerializeField]
		Text textDialog;

		[SerializeField]
		Image avatarImage;

		/// <summary>
		/// Empty means no line to re-translate when the language changes.
		/// </summary>
		string lastDialogTraslationKey = string.Empty;

		void Awake()
		{
			CSingleton<CTranslation>.Instance.OnLanguageChanged += RefreshActualDialogText;
		}

		void OnDestroy()
		{
			// Skips unsubscribing when the translation singleton no longer exists, as can happen
			// during teardown.
			if (!CSingleton<CTranslation>.IsNull)
			{
				CSingleton<CTranslation>.Instance.OnLanguageChanged -= RefreshActualDialogText;
			}
		}

		void RefreshActualDialogText(CTranslation pTranslationText)
		{
			if (!string.IsNullOrEmpty(lastDialogTraslationKey))
			{
				textDialog.text = CSingleton<CTranslation>.Instance.GetText(lastDialogTraslationKey);
			}
		}

		public void ShowDialog(string pDialogTranslationKey, CCutSceneCharacter pAvatar, EGamePlayerSounds pSound, bool pStartDialog = false)
		{
            gameObject.SetActive(true);

			// An empty key clears the text and forgets the key; EndDialog entries use this.
			if (!string.IsNullOrEmpty(pDialogTranslationKey))
			{
				lastDialogTraslationKey = pDialogTranslationKey;
				
				textDialog.text = CSingleton<CTranslation>.Instance.GetText(pDialogTranslationKey);
			}
			else
			{
				lastDialogTraslationKey = string.Empty;

				textDialog.text = string.Empty;
			}
			
			avatarImage.sprite = pAvatar.sprite;

            if (pStartDialog)
            {
            }

            // None means a silent line.
            if (pSound != EGamePlayerSounds.None)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(pSound);
            }
		}

        public void DisableDialog(bool pEndDialog = false)
        {
            gameObject.SetActive(false);

            if (pEndDialog)
            {
            }
        }

        public void DisableEndDialog()
        {
        }

    }
}
