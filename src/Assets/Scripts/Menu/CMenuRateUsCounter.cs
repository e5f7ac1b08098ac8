/*
 * Decides when the main menu opens the rate-us popup: either at once, or when the countdown from
 * CEventController ends. Each time the popup is shown, the countdown is reset and started again,
 * so the popup comes back.
 */
using SolvoTix;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZombieKiller {
	public class CMenuRateUsCounter : CEventController {
		[SerializeField]
		[Tooltip("Seznam levelů, po kterých se automaticky zobrazí RateUs dialog.")]
		private List<int> rateUsLevels;

		private void Start() {
			var resultOpen = CSingleton<CZombieKiller>.Instance.IsComingFromGame();
			var level = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
			var lastResult = CSingleton<CZombieKiller>.Instance.LastGameResult;

			// && binds tighter than ||, so the popup shows now if the timer has already run out,
			// or if the player came back from a game whose last result is true at a listed level.
			if (GetRemainingTime < 0 || resultOpen && lastResult && rateUsLevels.Contains(level)) {
				OnCountdownFinished();
			} else {
				StartEventTimer(OnCountdownFinished, true, false);
			}
		}

		private void OnCountdownFinished() {
			// If promos are suppressed or a hint is active or could collide with the popup, only
			// the hint flags are logged and no new countdown is started here.
			if (!CScriptableSingleton<CConfigDebug>.Instance.dontShowPromo && !CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive && !CSingleton<CMainMenuController>.Instance.hintManager.canHintCollideWithPromo) {
				this.Timer(() => {
					ResetEventTime(true);
					StartEventTimer(OnCountdownFinished, true, false);
					Debug.Log("show rate us");
					CSingleton<CMainMenuController>.Instance.menuManager.OpenPopup((int)ECZombieKiller.UIPopupMenuWindowName.RateUs);
					CSingleton<CGoogleAnalyticsZK>.Instance.LogRateUsDialogOpen("MainMenu RateUs Counter");
				}, 1, true);
			} else {
				Debug.Log(CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive);
				Debug.Log(CSingleton<CMainMenuController>.Instance.hintManager.canHintCollideWithPromo);
			}
			
		}
	}
}
