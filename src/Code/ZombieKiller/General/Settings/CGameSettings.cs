/*
 * Holds player settings and the settings downloaded from the server. Each property setter stores
 * its value in CPlayerPrefsX and saves at once, and the constructor reads the stored values back
 * with fixed defaults. ReloadOnlineSettings replaces the ad, update and version values with the
 * server values when they exist, and uses built-in defaults otherwise. RefreshLanguage turns the
 * stored language index into a language in the translation system.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SolvoTix;

namespace ZombieKiller
{
	public class CGameSettings
	{
		public float minimalSecondsBetweenAds;
		public int adsInterestStartDay;
		public int adsBannerStartDay;
		public int maxDayRewardedVideo;
		public string nextUpdateDate;
		public int chanceToMultiplyCoins;
		public float startAfterTime;
		public float promoShowAfterAdd;
		public bool adsEnabled;
		public string minimalGameVersion;

		// Player control settings
		// Touch sensitivity
		private float _touchSensitivity;
		// Controll orientation
		private EControlOrientation _controlOrientation;
		
		/// <summary>
		/// Left and Right are stored as the integers 1 and 2 under "ControlOrientation". None is 0.
		/// </summary>
		public enum EControlOrientation
		{
			None,
			Left = 1,
			Right = 2
		}
		
		// Languages
		private List<string> listOfSupportedLanguages;
		/// <summary>
		/// Index 0 means the language is chosen automatically. An index of n greater than 0 selects
		/// entry n-1 of the supported language list.
		/// </summary>
		public int _supportedLanguageIndex;
		
		// Volume
		private float _masterVolume;

		private int _actualGun;
		
		private int _lastGift;

		private CQualitySettings qualitySettings = new CQualitySettings();
		private int _quality;

		/// <summary>
		/// Values are assigned through the properties, so each one is written back to the prefs and
		/// Quality is applied right away. Defaults: sensitivity 60, volume 0.5, quality 1. Without
		/// a gameTesting object, the orientation is set to Left directly and is not saved.
		/// </summary>
		public CGameSettings(CGameTesting gameTesting = null)
		{
			TouchSensitivity = CPlayerPrefsX.GetFloat("Sensitivity", 60);
			MasterVolume = CPlayerPrefsX.GetFloat("Master", .5f);
			if (gameTesting != null)
			{
				ControlOrientation = (EControlOrientation) CPlayerPrefsX.GetInt("ControlOrientation", (int)gameTesting.GetDefaultControlOrientation());
			}
			else
			{
				_controlOrientation = EControlOrientation.Left;
			}

			_supportedLanguageIndex = CPlayerPrefsX.GetInt("Language", 0);
			_actualGun = CPlayerPrefsX.GetInt("ActualGun", 0);
			_lastGift = CPlayerPrefsX.GetInt("LastGift", 0);
			Quality = CPlayerPrefsX.GetInt("Quality", 1);
			listOfSupportedLanguages = CSingleton<CTranslation>.Instance.GetSuppotedLanguages();
			ReloadOnlineSettings();
		}

		/// <summary>
		/// Read from the prefs on every access rather than from a field, so the last version
		/// received from the server stays in effect when a later reload gets none.
		/// </summary>
		public string MinimalGameVersion
		{
			get
			{
				return CPlayerPrefsX.GetString("MinimalGameVersion", string.Empty);
			}
			set
			{
				CPlayerPrefsX.SetString("MinimalGameVersion", value);
				CPlayerPrefsX.Save();
			}
		}
		
		public float TouchSensitivity
		{
			get
			{
				return _touchSensitivity;
			}
			set
			{
				_touchSensitivity = value;
				CPlayerPrefsX.SetFloat("Sensitivity",value);
				CPlayerPrefsX.Save();
			}
		}

		public int Quality
		{
			get
			{
				return _quality;
			}
			set
			{
				_quality = value;
				qualitySettings.SetQuality(_quality);
				CPlayerPrefsX.SetInt("Quality", value);
				CPlayerPrefsX.Save();
			}
		}
		
		public EControlOrientation ControlOrientation
		{
			get
			{
				return _controlOrientation;
			}
			set
			{
				_controlOrientation = value;
				CPlayerPrefsX.SetInt("ControlOrientation", (int)value);
				CPlayerPrefsX.Save();
			}
		}

		public int SupportedLanguageIndex
		{
			get
			{
				return _supportedLanguageIndex;
			}
			set
			{
				_supportedLanguageIndex = value;
				CPlayerPrefsX.SetInt("Language",_supportedLanguageIndex);
				CPlayerPrefsX.Save();
			}
		}
		
		/// <summary>
		/// Example: with the list ["cs", "en", "de"], index 2 selects "en". An index beyond the
		/// list leaves languageName null.
		/// </summary>
		public void RefreshLanguage()
		{
			if (listOfSupportedLanguages == null)
			{
				listOfSupportedLanguages = CSingleton<CTranslation>.Instance.GetSuppotedLanguages();
			}
			
			// In automatic mode, the translation system picks its own language first, and the
			// matching list position plus 1 is then saved. When the current language is not in the
			// list, the first entry containing "en" is used, and if there is none the index stays
			// 0.
			if (SupportedLanguageIndex == 0)
			{
				CSingleton<CTranslation>.Instance.SetLanguage(/* type */ null);
				
				if (listOfSupportedLanguages.Contains(CSingleton<CTranslation>.Instance.CurrentLanguage))
				{
					SupportedLanguageIndex = listOfSupportedLanguages.FindIndex(a => a.Contains(CSingleton<CTranslation>.Instance.CurrentLanguage)) + 1;
				}
				else
				{
					SupportedLanguageIndex = listOfSupportedLanguages.FindIndex(a => a.Contains("en")) + 1;
				}
			}
			else
			{
				string languageName = null;
				for (int i = 0; i < listOfSupportedLanguages.Count; i++)
				{
					if (i == SupportedLanguageIndex - 1)
					{
						languageName = listOfSupportedLanguages[i];
					}
				}
			
				CSingleton<CTranslation>.Instance.SetLanguage(languageName /* type*/);	
			}
		}

		public float MasterVolume
		{
			get
			{
				return _masterVolume;
			}
			set
			{
				_masterVolume = value;
				CPlayerPrefsX.SetFloat("Master", value);
				CPlayerPrefsX.Save();
			}
		}

		public int Actualgun
		{
			get
			{
				return _actualGun;
			}
			set
			{
				_actualGun = value;
				CPlayerPrefsX.SetInt("ActualGun",value);
				CPlayerPrefsX.Save();
			}
		}

		public int LastGift
		{
			get
			{
				return _lastGift;
			}
			set
			{
				_lastGift = value;
				CPlayerPrefsX.SetInt("LastGift",value);
				CPlayerPrefsX.Save();
			}
		}
		
		/// <summary>
		/// Passing false keeps the screen from ever dimming or sleeping. Passing true returns
		/// control to the system setting.
		/// </summary>
		public void EnableDisplayTimeout(bool pEnable)
		{
			if (pEnable)
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			else
				// nikdy nespi
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		/// <summary>
		/// Defaults used when the server has no value: 120 s between ads, ad start day 10, banner
		/// start day 1000000, rewarded video up to day 6, and a 20 percent coin multiply chance.
		/// </summary>
		public void ReloadOnlineSettings()
		{
			COnlineSettings onlineSettings = CSingleton<COnlineSettings>.Instance;
			if (!onlineSettings.FloatSetting("minimalSecondsBetweenAds", out minimalSecondsBetweenAds))
			{
				minimalSecondsBetweenAds = 120f;
			}

			if (!onlineSettings.StringSetting("nextUpdate", out nextUpdateDate))
			{
				nextUpdateDate = string.Empty;
			}

			if (!onlineSettings.FloatSetting("promoShowAfterAdd", out promoShowAfterAdd))
			{
				promoShowAfterAdd = 5f;
			}

			if (!onlineSettings.IntSetting("adsInterestStartDay", out adsInterestStartDay))
			{
				adsInterestStartDay = 10;
			}
			
			if (!onlineSettings.IntSetting("adsBannerStartDay", out adsBannerStartDay))
			{
				adsBannerStartDay = 1000000;
			}

			if (!onlineSettings.IntSetting("maxDayRewardedVideo", out maxDayRewardedVideo ))
			{
				maxDayRewardedVideo = 6;
			}

			if (!onlineSettings.IntSetting("chanceToMultiplyCoins", out chanceToMultiplyCoins))
			{
				chanceToMultiplyCoins = 20;
			}

			// The minimal version is saved only when the server supplies one. Otherwise the stored
			// value is kept.
			if(onlineSettings.StringSetting("minimalVersion", out minimalGameVersion))
			{
				MinimalGameVersion = minimalGameVersion;
			}

			// When the AdsDisabled pref is set, ads stay off whatever the server says. Otherwise
			// the server decides, and ads are on when the server has no value.
			var adsWasDisabled = CPlayerPrefsX.GetBool("AdsDisabled", false);
			if (adsWasDisabled)
			{
				// once disabled, don't enable again
				adsEnabled = false;
			}
			else if (!onlineSettings.BoolSetting("adsEnabled", out adsEnabled))
			{
				adsEnabled = true;
			}
		}
	}
}
