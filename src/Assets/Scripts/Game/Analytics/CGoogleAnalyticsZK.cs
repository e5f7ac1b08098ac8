/*
 * Sends the game's own analytics events through the generic base. Each method builds one event
 * with a fixed category and uses the caller's values as action and label, with numbers converted
 * to strings. Every method returns early when IsAnalyticsAllowed is false. This class overrides
 * IsAnalyticsAllowed to be false in debug builds, which also stops the base from reporting logged
 * errors and warnings.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using SolvoTix;

namespace ZombieKiller
{
    [CSingleton("Singletons/CGoogleAnalytics", true, null, null)]
	public class CGoogleAnalyticsZK : CGoogleAnalytics<CGoogleAnalyticsZK> 
	{
		/// <summary>
		/// This class will not be saved.
		/// </summary>
		[NonSerialized]
		public CGAFirstPassPrefs firstPassPrefs = new CGAFirstPassPrefs();

		/// <summary>
		/// Category FirstPass with pState as the action and no label.
		/// </summary>
		public void LogFirstPass(string pState)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("FirstPass")
																 .SetEventAction(pState));
		}

		/// <summary>
		/// Example: item "Medkit" bought on day 3 is sent as category ArmyShopBuy, action "Medkit",
		/// label "3".
		/// </summary>
		public void LogPurchaseShopItem(int pDay, string pShopItemName)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("ArmyShopBuy")
																.SetEventAction(pShopItemName)
																.SetEventLabel(pDay.ToString()));
		}

		public void LogUseShopItem(int pDay, string pShopItemName)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("UseShopItem")
																.SetEventAction(pShopItemName)
																.SetEventLabel(pDay.ToString()));
		}

		public void LogGetFreeShopItem(int pDay, string pShopItemName)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GetFreeShopItem")
																.SetEventAction(pShopItemName)
																.SetEventLabel(pDay.ToString()));
		}

		/// <summary>
		/// Unlike the shop events, the day is the action here and pData is the label.
		/// </summary>
		public void LogPlayerLoseDay(int pDay, string pData)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("PlayerLose")
																.SetEventAction(pDay.ToString())
																.SetEventLabel(pData));
		}

		/// <summary>
		/// Example: 1500 coins on day 4 is sent as action "1500", label "4".
		/// </summary>
		public void LogGBDayMoney(int zombieCoins, int pDay)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_DayMoney")
																.SetEventAction(zombieCoins.ToString())
																.SetEventLabel(pDay.ToString()));
		}

		public void LogBuyOffer(string offerName, int pDay)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("BuyOffer")
																.SetEventAction(offerName)
																.SetEventLabel(pDay.ToString()));
		}

		/// <summary>
		/// The enum member's name becomes the action, e.g. ETypeOfAddCoins.BuyFromShop gives
		/// "BuyFromShop", and the amount becomes the label.
		/// </summary>
		public void LogAddCoins(ETypeOfAddCoins pTypeOfAdd, int pHowMany)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AddCoins")
																.SetEventAction(pTypeOfAdd.ToString())
																.SetEventLabel(pHowMany.ToString()));
		}

		public void LogGBBuyGun(string pGunName, int pDay)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_BuyGun")
																.SetEventAction(pGunName)
																.SetEventLabel(pDay.ToString()));
		}

		/// <summary>
		/// Logs the GB lose win.
		/// </summary>
		/// <param name="pState">“win” or “lose”</param>
		/// <param name="pDay">day</param>
		public void LogGBLoseWin(string pState, int pDay)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			// The category string is sent exactly as written here, so reports must filter on this
			// spelling.
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_DayEvalution")
																.SetEventAction(pState)
																.SetEventLabel(pDay.ToString()));
		}

		public void LogGBLevelSelectMoving(string pLeftOrRight, int pDay)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("GB_LevelSelectMoving")
																.SetEventAction(pLeftOrRight)
																.SetEventLabel(pDay.ToString()));
		}

		/// <summary>
		/// Both ad methods share category AdImpression and differ only in the fixed action; the
		/// label is the caller's string.
		/// </summary>
		public void LogAdImpressionInterestial(string pService)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdImpression")
																.SetEventAction("Interestial")
																.SetEventLabel(pService));
		}

		public void LogAdImpressionRewardedVideo(string pSource)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdImpression")
																.SetEventAction("RewardedVideo")
																.SetEventLabel(pSource));
		}

		/// <summary>
		/// Open and GoStore share category RateUsDialog, so reports can compare the two counts per
		/// menu label.
		/// </summary>
		public void LogRateUsDialogOpen(string pMenu)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("RateUsDialog")
																.SetEventAction("Open")
																.SetEventLabel(pMenu));
		}

		public void LogRateUsDialogGoStore(string pMenu)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("RateUsDialog")
																.SetEventAction("GoStore")
																.SetEventLabel(pMenu));
		}

		public void LogOnPauseHit()
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			// This is the only event here that sets an event value, always 1.
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Helpers")
																.SetEventAction("OnPauseHit")
																.SetEventValue(1));
		}

		// Analytics zakazujeme v debugu abychom si nekazili data
		public override bool IsAnalyticsAllowed()
		{
			// Debug.isDebugBuild is also true in the Unity editor, so nothing is sent from editor
			// play sessions either.
			return !Debug.isDebugBuild;
		}
    }
}
