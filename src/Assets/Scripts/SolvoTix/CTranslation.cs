/*
 * Singleton that serves localized strings: Init picks a language code from the system language and
 * loads English as a fallback table, and SetLanguage or ChangeLanguage load the active table and
 * raise OnLanguageChanged. Lookups try the active table first and fall back to English, while show
 * modifiers come only from the active table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SolvoTix
{
	[CSingleton(true)]
	public class CTranslation : CSingleton<CTranslation>
	{
		public struct ShowModifier
		{
			public TextShowModifier modifier;
			public int              value;

			public ShowModifier(TextShowModifier mod, int val)
			{
				modifier = mod;
				value    = val;
			}
		}

		public enum TextShowModifier
		{
			none,
			scale,
			scaleToWidth,
			scaleToParentSprite
		}

		private string systemLanguage;
		public  event Action<CTranslation> OnLanguageChanged;
		public  string CurrentLanguage { get; private set; }


		private CTranslationData defaultTranslationData;
		private CTranslationData translationData;

		public string FontName
		{
			get
			{
				if (translationData == null)
					return string.Empty;
				return this.translationData.CurrentFont;
			}
		}

		public string DefaultFontName
		{
			get
			{
				if (defaultTranslationData == null)
				{
					return string.Empty;
				}

				return defaultTranslationData.CurrentFont;
			}
		}

		private bool inited;

		/// <summary>
		/// Guarded so repeated calls keep the first loaded data; the active table stays null until
		/// SetLanguage runs.
		/// </summary>
		protected override void Init()
		{
			if (this.inited)
				return;
			this.inited = true;

			this.AssignLanguageFromSystem();

			defaultTranslationData = new CTranslationData();
			defaultTranslationData.Load("en");
			
		}

		public void SetLanguage(string lang)
		{
			// Null selects the language detected from the system in Init.
			CurrentLanguage = lang == null ? systemLanguage : lang;

			translationData = new CTranslationData();
			translationData.Load(CurrentLanguage);

			this.OnLanguageChanged?.Invoke(this);
		}

		private void AssignLanguageFromSystem()
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Slovak:
				// Unlisted languages take the default label and get English; Slovak maps to the
				// Czech code and Vietnamese to the Chinese one.
				case SystemLanguage.Czech: systemLanguage = "cs"; break;
				case SystemLanguage.German: systemLanguage = "de"; break;
				default:
				case SystemLanguage.Danish:
				case SystemLanguage.Dutch:
				case SystemLanguage.English: systemLanguage = "en"; break;
				case SystemLanguage.Russian: systemLanguage = "ru"; break;
				case SystemLanguage.Italian: systemLanguage = "it"; break;
				case SystemLanguage.Spanish: systemLanguage = "es"; break;
				case SystemLanguage.Portuguese: systemLanguage = "pt"; break;
				case SystemLanguage.French: systemLanguage = "fr"; break;
				case SystemLanguage.Vietnamese:
				case SystemLanguage.Chinese: systemLanguage = "zh"; break;
				case SystemLanguage.Japanese: systemLanguage = "jp"; break;
				case SystemLanguage.Romanian: systemLanguage = "ro"; break;
				case SystemLanguage.Hungarian: systemLanguage = "hu"; break;
				case SystemLanguage.Polish: systemLanguage = "pl"; break;
			}
		}

		public bool KeyExists(string key)
		{
			// Checks the English table only, so a key present just in the active language counts
			// as missing.
			return defaultTranslationData.KeyExists(key);
		}

		public string GetText(string key)
		{
			var value = translationData == null ? null : translationData.GetText(key);
			// Empty as well as missing text falls back: an active table returning an empty string
			// for a key yields the English string instead.
			if (string.IsNullOrEmpty(value))
			{
				value = defaultTranslationData.GetText(key);
			}

			return value;
		}

		public bool GetTextShowModifier(string key, out ShowModifier modifier)
		{
			modifier = new ShowModifier(TextShowModifier.none, 0);
			if (translationData != null)
			{
				if (this.translationData.GetTextShowModififer(key, out modifier))
					return true;
			}

			return false;
		}

		public string GetText(string key, params object[] args)
		{
			if (string.IsNullOrEmpty(key)) return null;
			// Null for an empty or unknown key; otherwise the text is used as a string.Format
			// pattern, so placeholders beyond args.Length throw a FormatException.
			if (!KeyExists(key))
				return null;

			var text = GetText(key);
			return string.Format(text, args);
		}

		public void ChangeLanguage(string lang)
		{
			CurrentLanguage = lang;
			// Reuses the existing active table, so SetLanguage must have run first.
			translationData.Load(lang);
			this.OnLanguageChanged?.Invoke(this);
		}

		public List<string> GetSuppotedLanguages()
		{
			var res = new List<string>();

			var langFile = Resources.Load<TextAsset>("Localizations/build");
			// A missing asset yields null rather than an empty list; otherwise each line of the
			// asset becomes one entry.
			if (langFile == null)
				return null;

			using (var reader = new StringReader(langFile.text))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					res.Add(line);
				}
			}

			return res;
		}
		protected override void OnDestroy ()
		{
			// Clearing subscribers releases listening components before both tables are cleared.
			this.OnLanguageChanged = null;
			if (defaultTranslationData != null)
			{
				defaultTranslationData.Clear ();
				defaultTranslationData = null;
			}
			if (translationData != null)
			{
				translationData.Clear ();
				translationData = null;
			}
			base.OnDestroy ();
		}
	}
}
