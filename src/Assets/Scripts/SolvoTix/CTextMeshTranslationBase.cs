/*
 * Component that shows the translation of key and refreshes it whenever the language changes,
 * subscribing in OnEnable and unsubscribing in OnDisable; subclasses render the text in SetText
 * and may read showModifier there.
 */
using UnityEngine;

namespace SolvoTix
{
	public abstract class CTextMeshTranslationBase : MonoBehaviour
	{
		[Space(10)]
		public string                     key;
		private CTranslation              translation;
		protected  CTranslation.ShowModifier showModifier;

		protected virtual void Awake()
		{
			translation = CSingleton<CTranslation>.Instance;
		}

		protected virtual void Start()
		{
			// Unity calls OnEnable before Start, so on first activation the text is set twice.
			this.OnLanguageChanged(translation);
		}

		protected virtual void OnEnable()
		{
			translation.OnLanguageChanged += OnLanguageChanged;
			OnLanguageChanged(translation);
		}

		protected virtual void OnDisable()
		{
			translation.OnLanguageChanged -= OnLanguageChanged;
		}

		protected virtual void OnDestroy()
		{
			this.translation = null;
		}

		protected virtual void OnLanguageChanged(CTranslation trans)
		{
			this.showModifier.modifier = CTranslation.TextShowModifier.none;
			this.showModifier.value    = 0;
			string text = trans.GetText(key);

			// A missing translation leaves the shown text as it was and the modifier at none.
			if (text != null)
			{
				trans.GetTextShowModifier(key, out this.showModifier);

				SetText(text);
			}
		}

		protected abstract void SetText(string text);
	}
}
