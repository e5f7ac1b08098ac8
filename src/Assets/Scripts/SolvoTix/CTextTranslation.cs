/*
 * Writes translated text into the Text component on the same GameObject, fetched once on first use
 * and cached; null text is ignored.
 */
using UnityEngine.UI;

namespace SolvoTix
{
	public class CTextTranslation : CTextMeshTranslationBase
	{
		private Text _textComponent;

		protected Text textComponent
		{
			get
			{
				if (this._textComponent == null)
				{
					this._textComponent = GetComponent<Text>();
				}

				return this._textComponent;
			}
		}

		protected override void SetText(string text)
		{
			if (text == null)
				return;
			textComponent.text = text;
		}
	}
}
