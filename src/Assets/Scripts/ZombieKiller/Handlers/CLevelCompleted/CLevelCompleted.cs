/*
 * Shows the level completed group on request and keeps its caption in the current language,
 * reading the translated text at startup and again whenever the translation service reports a
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
	/// Level completed.
	/// </summary>
	public class CLevelCompleted : CExtendedMonoBehaviour {
	
		[Tooltip("Povinné. Skupina s level completed informaciou")]
		[SerializeField]
		private GameObject levelCompletedGroup;
		[Tooltip("Level completed text.")]
		[SerializeField]
		private Text levelCompletedText;
	
	
		void Awake () {
			CAssert.AutoCheck (this);
	
			// Subscribed here and removed in OnDestroy so a destroyed object is not called on
			// later language changes.
			CTranslation.Instance.OnLanguageChanged += OnLanguageChanged;
			Refresh();
		}
	
		void OnDestroy() {
			// Unsubscribes only while the translation singleton still exists.
			if (CTranslation.IsNull == false)
            {
				CTranslation.Instance.OnLanguageChanged -= OnLanguageChanged;  
            }
        }
	
		/// <summary>
		/// Nastavi animator.
		/// </summary>
		/// <param name="pValue">Value.</param>
		public void SetAnim(bool pValue = true) {
			anim.enabled = pValue;
		}
	
		/// <summary>
		/// Zobrazi level completed skupinu.
		/// </summary>
		public void ShowLevelCompletedGroup() {
			levelCompletedGroup.SetActive(true);
		}
	
		void OnLanguageChanged (CTranslation pTranslationText) {
			Refresh ();
		}
	
		void Refresh() {
			levelCompletedText.text = CTranslation.Instance.GetText ("MainGame.LevelCompleted");
		}
	}	
}
