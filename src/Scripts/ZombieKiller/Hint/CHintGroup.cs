/*
 * Holds one hint sequence: an ordered list of CHintPart steps that are hidden on Awake and started
 * from the first step by ShowHint. ShowHint first runs CheckGroupDone, which picks its test by
 * this group's position in the manager's hintGroups list. A done group either does nothing or
 * hands off to the next index. Starting a group makes it the manager's activeHint, sets
 * isAnyHintActive, disables the listed buttons and closes the current popup, now and again one
 * second later.
 */
using SolvoTix;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CHintGroup : MonoBehaviour {
		#region Veřejné proměnné

		[SerializeField]
		List<CHintPart> hintParts = new List<CHintPart>();

		/// <summary>
		/// Index into hintParts of the step now shown. CHintPart.Activate sets it, and the last
		/// step's ShowNextPart resets it to 0. GetActivePart indexes with it directly, so it must
		/// stay in range.
		/// </summary>
		public int activePartIndex;

		#endregion Veřejné proměnné

		#region Neveřejné proměnné

		/// <summary>
		/// Tuto skupinu již nechci mít znovu k dispozici.
		/// Pokud je nastaveno na TRUE, nenabízet už znovu.
		/// </summary>
		bool groupDone;

		/// <summary>
		/// Pokud je tato skupina hotova a snažím se ji zobrazit, zobrazí se automaticky následující.
		/// </summary>
		[Tooltip("Pokud je tato skupina hotova a snažím se ji zobrazit, zobrazí se automaticky následující.")]
		[SerializeField]
		bool autoShowNextGroup;

		[SerializeField]
		List<Button> disableButtons;

		#endregion Neveřejné proměnné

		#region Monobehavior

		void Awake() {
			CAssert.AutoCheck(this);
			foreach (CHintPart hintPart in hintParts) {
				hintPart.gameObject.SetActive(false);
			}
		}

		#endregion

		#region Veřejné metody

		/// <summary>
		/// Zjistí index groupy. Tohle hinty jsou postaveny na tom, že jsou v jednom arraye.
		/// -1 pokud není nalezena.
		/// </summary>
		/// <returns>Vrací index skupiny.</returns>
		public int GetGroupIndex() {
			return CSingleton<CMainMenuController>.Instance.hintManager.hintGroups.IndexOf(this);
		}

		public int GetIndexOfPart(CHintPart pPart) {
			if (!hintParts.Contains(pPart)) {
				Debug.LogError("This group doesnt containt " + pPart);
			}
			return hintParts.IndexOf(pPart);
		}

		public CHintPart GetActivePart() {
			return hintParts[activePartIndex];
		}

		public void ShowHint() {
			CheckGroupDone();
			if (groupDone) {
				if (autoShowNextGroup) {
					ShowNextHint();
				}
				return;
			}
			gameObject.SetActive(true);
			CSingleton<CMainMenuController>.Instance.hintManager.activeHint = this;
			if (hintParts.Count != 0) {
				hintParts[0].Activate();
			}
			CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive = true;
			DisableButtons();
			CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentPopup();
			// The delayed second popup close is scheduled only if this object is still active
			// after the first close.
			if (!gameObject.activeSelf) {
				Debug.Log(gameObject.name+" inactive.");
				return;
			}
			this.Timer(() => { CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentPopup(); }, 1f);
		}

		public bool IsGroupDone() {
			CheckGroupDone();
			return groupDone;
		}

		#endregion

		#region Neveřejné metody

		void DisableButtons() {
			foreach (Button button in disableButtons) {
				button.enabled = false;
			}
		}

		/// <summary>
		/// Chains to the group after this one. SetActiveHint still applies its own checks to that
		/// index.
		/// </summary>
		void ShowNextHint() {
			CSingleton<CMainMenuController>.Instance.hintManager.SetActiveHint(GetGroupIndex() + 1);
		}

		void CheckGroupDone() {
			CPlayerWeaponData pistol = CSingleton<CZombieKiller>.Instance.GetPlayerData().weapons[EWeaponId.Revolver];
			// Some cases only ever set groupDone to true, while cases 3, 5, 6 and 7 assign it
			// directly. An index of -1 or one outside 0–7 leaves it unchanged.
			switch (GetGroupIndex()) {
				case CHintManager.HINT_0_WELCOME:
				case CHintManager.HINT_1_BUY_GUN:
					if (CSingleton<CZombieKiller>.Instance.GetPlayerData().weapons[EWeaponId.Revolver].unlocked) {
						groupDone = true;
					}
					break;
				case CHintManager.HINT_2_UPGRADE:
					if (pistol.unlocked) {
						if (pistol.levelAmmo > 1 || pistol.levelDamage > 1 || pistol.levelReloading > 1 || pistol.levelSpread > 1) {
							groupDone = true;
						}
					}
					break;
				case CHintManager.HINT_3_START_GAME:
					groupDone = CSingleton<CZombieKiller>.Instance.hasPlayed;
					break;
				case CHintManager.HINT_4_UPGRADE_2:
					// For example, revolver levels 2,2,2,1 sum to 7 and mark the group done, while
					// 2,2,1,1 sum to 6 and do not. The persisted completion flag also counts.
					if ((pistol.unlocked && pistol.levelAmmo + pistol.levelDamage + pistol.levelReloading + pistol.levelSpread > 6) || CSingleton<CZombieKiller>.Instance.HintDataManager.GetHintGroupComplete(CHintManager.HINT_4_UPGRADE_2)) {
						groupDone = true;
					}
					break;
				case CHintManager.HINT_5_BUY_2ND_GUN:
					CPlayerWeaponData pistol2;
					CSingleton<CZombieKiller>.Instance.GetPlayerData().weapons.TryGetValue(EWeaponId.Pistol, out pistol2);
					groupDone = pistol2.unlocked;
					break;
				case CHintManager.HINT_6_GO_TO_SHOP:
				case CHintManager.HINT_7_GET_FREE_GIFT:
					// Groups 6 and 7 share one result: either persisted flag marks both done.
					groupDone = CSingleton<CZombieKiller>.Instance.HintDataManager.GetHintGroupComplete(CHintManager.HINT_6_GO_TO_SHOP) || CSingleton<CZombieKiller>.Instance.HintDataManager.GetHintGroupComplete(CHintManager.HINT_7_GET_FREE_GIFT);
					break;
			}
		}

		#endregion Neveřejné metody
	}
}
