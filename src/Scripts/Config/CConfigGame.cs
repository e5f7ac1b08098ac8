/*
 * Holds the general game tuning values in a ScriptableObject singleton and turns them into coin
 * amounts and prices. Coin settings are stored as ObscuredInt and read only through getters. Most
 * rewards are a stored multiplier times GetHourReward, which scales CZombieKiller's reward for the
 * current level, so the results change with the level being played. Scene names, the promo day and
 * the Ads and Settings constant groups are read directly.
 */
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace ZombieKiller
{
	[CAssetPath("Config")]
	public class CConfigGame : CScriptableSingleton<CConfigGame>
	{
#pragma warning disable 0414
		[HelpBox("Základní configurační soubor pro všeobecné proměnné hry.", HelpBoxAttribute.EMessageType.Info)]
		public float          helpBox = default;
#pragma warning restore 0414

		[Header("Coins"), SerializeField]
		private ObscuredInt   startCoins;

		[Header("Ads"), SerializeField] private ObscuredInt installAdsGameRewardCoins;

		[Tooltip("Den, od kterého se může zobrazovat promo")]
		public int            daySinceShowPromo;

		[Header("Shop"), SerializeField]
		private ObscuredInt   smallPackReward;

		[SerializeField]
		private ObscuredInt   normalPackReward;

		[SerializeField]
		private ObscuredInt   monsterPackReward;

		[SerializeField]
		private ObscuredInt   giftTime;

		[SerializeField]
		private ObscuredInt   daySinceShopButtonVisible;

		[Header("Scenes name")]
		public string         mainGameSceneName = string.Empty;

		public string         mainMenuSceneName = string.Empty;

		public string         tutorialSceneName = string.Empty;

		public string         loadingSceneName  = string.Empty;



		/// <summary>
		/// Holds compile-time constants only, read as CConfigGame.Ads.C_..., and has no instance
		/// data.
		/// </summary>
		public struct Ads
		{
			public const float       C_TIME_BETWEEN_ADS    = 120;
			public const int         C_PROMO_SHOW_AFTER_ADD = 5;
			public const int         C_ADS_INTEREST_START_DAY = 10;
			public const int         C_ADS_BANNER_START_DAY = 1000000;
			public const int         C_MAX_DAY_REWARDED_VIDEO = 6;
			public const int         C_CHANCE_TO_MULTIPLY_COINS = 20;
		}


		public struct Settings
		{
			public const float       C_DEFAULT_SENSITIVITY  = 60f;
			public const float       C_DEFAULT_MASTER_VOLUME = .5f;
			public const int         C_DEFAULT_ACTUAL_GUN = 0;
			public const int         C_DEFAULT_QUALITY = 1;
			public const int         C_DEFAULT_LOW_QUALITY = 0;
		}


		/// <summary>
		/// Returns the fixed 10 whenever CConfigDebug.likeABoss is set, otherwise the stored
		/// giftTime.
		/// </summary>
		public int GetGiftTime()
		{
			if (CScriptableSingleton<CConfigDebug>.Instance.likeABoss)
			{
				return 10;
			}

			return giftTime;
		}

		public int GetDaySinceShopButtonVisible()
		{
			return daySinceShopButtonVisible;
		}

		/// <summary>
		/// Four times the current level's reward. For example, a level reward of 50 gives 200. The
		/// install, video and pack rewards all build on this value.
		/// </summary>
		public int GetHourReward()
		{
			return CSingleton<CZombieKiller>.Instance.GetRewardForCurrentLevel() * 4;
		}

		public int GetInstallRewardCoin()
		{
			// Re-keys the obscured value on each read, before the implicit conversion to int.
			installAdsGameRewardCoins.RandomizeCryptoKey();
			return installAdsGameRewardCoins * GetHourReward();
		}

		/// <summary>
		/// Integer division drops the remainder, so an hour reward of 200 gives 66.
		/// </summary>
		public int GetFreeVideoReward()
		{
			return GetHourReward() / 3;
		}

		/// <summary>
		/// Example: a stored multiplier of 2 with an hour reward of 200 yields 400.
		/// </summary>
		public int GetSmallPackRewards()
		{
			smallPackReward.RandomizeCryptoKey();
			return smallPackReward * GetHourReward();
		}

		public int GetNormalPackRewards()
		{
			normalPackReward.RandomizeCryptoKey();
			return normalPackReward * GetHourReward();
		}

		public int GetMonsterPackRewards()
		{
			monsterPackReward.RandomizeCryptoKey();
			return monsterPackReward * GetHourReward();
		}

		public int GetStartCoins()
		{
			startCoins.RandomizeCryptoKey();
			return startCoins;
		}

		/// <summary>
		/// The integer division runs before the multiply. A level reward of 55 gives 5 *
		/// pDefaultPrice, and any level reward below 10 gives 0.
		/// </summary>
		public int GetShopItemPrice(int pDefaultPrice)
		{
			return (CSingleton<CZombieKiller>.Instance.GetRewardForCurrentLevel() / 10) * pDefaultPrice;
		}
	}
}
