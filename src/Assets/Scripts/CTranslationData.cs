/*
 * Loads one language's text table from the resource "Localizations/<lang>" and answers lookups by
 * key. Parse turns each matching line into a TranslationValue holding the text, an isNew flag and
 * a show modifier, and also picks up the first Font line. KeyExists guards every accessor, and
 * GetText treats entries flagged as new as if they were missing.
 */
namespace SolvoTix
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	public class CTranslationData
	{
		public enum TranslationFlags
		{
			none = 1,
			isNew = 2,
		}
		public struct TranslationValue
		{
			public string text;
			public TranslationFlags flag;
			public CTranslation.ShowModifier showModifier;
		}
		/// <summary>
		/// Maps each key to its parsed entry. Parse clears it first, so it holds only the last
		/// language that was parsed.
		/// </summary>
		private Dictionary<string, TranslationValue> data = new Dictionary<string, TranslationValue>();
		private string currentLang = "en";
		private string currentFont = string.Empty;
		public string CurrentFont { get { return currentFont; } }

		public CTranslationData() { }
		public CTranslationData( string lang ) { Load( lang ); }
		public void Load( string lang )
		{
			currentLang = lang;
			TextAsset locText = Resources.Load< TextAsset >( "Localizations/" + lang );
			// When the resource is missing, this returns before Parse, so the previous language's
			// entries and font stay in place while currentLang already names the new one.
			if( locText == null )
			{
				return;
			}
			Parse( locText.text );
			locText = null;
		}

		private void Parse( string txt )
		{
			data.Clear();

			// Matches lines of the form "key":"comment":"value", optionally followed by :"a;b".
			// For example, "title":"":"Hi\nthere":"1;200" gives key title, a two-line text,
			// modifier 1 and value 200. No field may contain a quote, and key and value must not
			// be empty.
			Regex regex = new Regex( "^\"(?<key>[^\"]+)\":\"(?<comment>[^\"]*)\":\"(?<value>[^\"]+)\"(:\"(?<showModifier>[^\"]*)\")*$" );
			Regex regexFont = new Regex( "^Font:\"(?<fontName>[^\"]*)\"$" );

			bool fontLoaded = false;
			using( StringReader reader = new StringReader( txt ) )
			{
				string line;
				while( ( line = reader.ReadLine() ) != null )
				{
					Match m = regex.Match( line );
					// Only the first Font line is taken. Once fontLoaded is set, later Font lines
					// also fail the main pattern and are skipped.
					if( !fontLoaded )
					{
						Match fontMatch = regexFont.Match( line );
						if( fontMatch.Success )
						{
							currentFont = fontMatch.Groups[ "fontName" ].Value;
							fontLoaded = true;
							continue;
						}
					}

					if( m.Success )
					{
						TranslationValue val = new TranslationValue();
						val.text = m.Groups[ "value" ].Value;
						// Turns the two-character sequence backslash-n from the file into a real
						// line break.
						val.text = val.text.Replace( "\\n", "\n" );
						if( val.text.IndexOf( "<new>" ) != -1 )
						{
							val.flag |= TranslationFlags.isNew;
						}

						string showModifier = m.Groups[ "showModifier" ].Value;
						val.showModifier = new CTranslation.ShowModifier( CTranslation.TextShowModifier.none, 0 );
						if( !string.IsNullOrEmpty( showModifier ) )
						{
							string[] splitedModifier = showModifier.Split( new char[]{ ';' } );
							if( splitedModifier.Length >= 1 )
							{
								int modifier = 0;
								if( int.TryParse( splitedModifier[ 0 ], out modifier ) )
								{
									val.showModifier.modifier = ( CTranslation.TextShowModifier )modifier;
								}
							}

							if( splitedModifier.Length == 2 )
							{
								int modifierValue = 0;
								if( int.TryParse( splitedModifier[ 1 ], out modifierValue ) )
								{
									val.showModifier.value = modifierValue;
								}
							}
						}
						// Dictionary.Add throws when a key repeats within one file, so the
						// exception leaves Load at that line.
						data.Add( m.Groups[ "key" ].Value, val );
					}
					m = null;
				}
			}
			regex = null;
		}

		public bool KeyExists( string key )
		{
			if( string.IsNullOrEmpty( key ) )
			{
				return false;
			}
			return data.ContainsKey( key );
		}

		public bool GetTextShowModififer( string key, out CTranslation.ShowModifier modifier )
		{
			modifier.modifier = CTranslation.TextShowModifier.none;
			modifier.value = 0;
			if( string.IsNullOrEmpty( key ) )
			{
				return false;
			}

			if( !KeyExists( key ) )
			{
				return false;
			}

			modifier = data[ key ].showModifier;
			return true;
		}

		public string GetText( string key )
		{
			if( !KeyExists( key ) )
			{
				return null;
			}
			// Entries marked with <new> come back as null, the same result as an unknown key.
			if( HasFlag( key, TranslationFlags.isNew ) )
			{
				return null;
			}

			return data[ key ].text;
		}

		private bool HasFlag( string key, TranslationFlags flag )
		{
			if( !KeyExists( key ) )
			{
				return false;
			}
			return ( data[ key ].flag & flag ) == flag;
		}

		public void Clear()
		{
			data.Clear();
		}

		public string GetFont()
		{
			return null;
		}
	}
}
