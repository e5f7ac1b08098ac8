/*
 * Owns the ordered list of hint groups, whose positions are the HINT_ index constants, and decides
 * which group may start. SetActiveHint does nothing while isAnyHintActive is set, when
 * CanHintBeDisplayed rejects the index, or when the index is past the list. Otherwise it calls
 * that group's ShowHint. CanHintBeDisplayed tests the play day, coins against prices, the selected
 * gun, the open menu and the shop configs, each according to the hint.
 */
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;

namespace ZombieKiller {
	public class CHintManager : MonoBehaviour {
		#region Veřejné proměnné

		/// <summary>
		/// Positions in this list must match the HINT_ constants, because GetGroupIndex and
		/// CalculateHintPromoCollision index it by those values.
		/// </summary>
		[SerializeField]
		public List<CHintGroup> hintGroups = new List<CHintGroup>();

		/// <summary>
		/// Je zobrazena nějaká nápověda? pokud ano, nesmí se zobrazit žádné jiné menu. Dále se nesmí zavřít aktuální menu (ESC/back button
		/// </summary>
		[Tooltip("Je zobrazena nějaká nápověda? pokud ano, nesmí se zobrazit žádné jiné menu. Dále se nesmí zavřít aktuální menu (ESC/back button")]
		public bool isAnyHintActive;

		/// <summary>
		/// Set by CHintGroup.ShowHint and never cleared in this class, so it keeps pointing at the
		/// last started group after that hint ends.
		/// </summary>
		[CanBeNull]
		public CHintGroup activeHint;

		public const int HINT_0_WELCOME = 0;
		public const int HINT_1_BUY_GUN = 1;
		public const int HINT_2_UPGRADE = 2;
		public const int HINT_3_START_GAME = 3;
		public const int HINT_4_UPGRADE_2 = 4;
		public const int HINT_5_BUY_2ND_GUN = 5;
		public const int HINT_6_GO_TO_SHOP = 6;
		public const int HINT_7_GET_FREE_GIFT = 7;
		public const int HINTS_COUNT = 8;
		public const int DAY_TO_SHOW_HINT_4_UPGRADE_2 = 2;
		/// <summary>
		/// Compared with the player's day using &gt;=, so day 11 and every later day qualify.
		/// </summary>
		public const int DAY_SINCE_SHOW_HINT_5_BUY_2ND_GUN = 11;

		[SerializeField]
		public bool showHint = true;

		public bool canHintCollideWithPromo;
		public bool hint6and7done;

		#endregion

		#region Monobehavior

		void Awake() {
			CAssert.AutoCheck(this);
			// With dontShowTutorial set, the whole manager object is deactivated, so Start and its
			// coin subscription do not run.
			gameObject.SetActive(!CScriptableSingleton<CConfigDebug>.Instance.dontShowTutorial);
			hint6and7done = CPlayerPrefsX.GetBool("hint6and7done");

		}

		void Start() {
			CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.OnChangeCoins += TryShowHintBuySecondGun;
			CalculateHintPromoCollision();
		}

		#endregion

		#region Veřejné metody

		public void SetActiveHint(int pIndex) {
			// Only one hint runs at a time. A running hint must clear isAnyHintActive, through its
			// last part's ShowNextPart or through CUIHintManager, before another can start.
			if (isAnyHintActive) {
				return;
			}
			if (!CanHintBeDisplayed(pIndex)) {
				return;
			}
			if (pIndex >= hintGroups.Count) {
				Debug.Log("too big "+pIndex);
				return;
			}
			hintGroups[pIndex].ShowHint();
		}

		#endregion

		#region Neveřejné metody

		void CalculateHintPromoCollision() {
			CPlayerWeaponData pistol;
			CSingleton<CZombieKiller>.Instance.GetPlayerData().weapons.TryGetValue(EWeaponId.Pistol, out pistol);
			if (pistol == null) {
				Debug.LogError("Pistol nenalezena!");
				// A missing pistol entry is treated as unlocked, which makes hint5displayed false.
				pistol = new CPlayerWeaponData { unlocked = true };
			}

			bool sixMonthsPassed = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() >= DAY_SINCE_SHOW_HINT_5_BUY_2ND_GUN;
			bool hint5displayed = !pistol.unlocked;
			bool isHint6Visible = CanHintBeDisplayed(HINT_6_GO_TO_SHOP);
			bool isHint6Done = hintGroups[HINT_6_GO_TO_SHOP].IsGroupDone();

			// True when the second-gun hint is still pending from day 11 on, or when the shop hint
			// can show but is not done. For example, day 12 with the pistol locked gives true.
			canHintCollideWithPromo =
				(sixMonthsPassed && hint5displayed)
				||
				(isHint6Visible && !isHint6Done);
		}

		bool CanHintBeDisplayed(int pIndex) {
			if (CScriptableSingleton<CConfigDebug>.Instance.dontShowTutorial) {
				return false;
			}

			CPlayerData playerData = CSingleton<CZombieKiller>.Instance.GetPlayerData();
			int day = playerData.GetDay();

			// Hints 0, 1 and 3 show only on day 1 and only before the first play.
			if (pIndex == HINT_0_WELCOME ||
			    pIndex == HINT_1_BUY_GUN ||
			    pIndex == HINT_3_START_GAME) {
				return !CSingleton<CZombieKiller>.Instance.hasPlayed && day == 1;
			} else if (pIndex == HINT_4_UPGRADE_2) {
				CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.RefreshActualGun();
				EWeaponId actualWeapon = CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.actualGunInfo.WeaponID;
				int upgradeDamageCost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetDamageWeaponLevelCost(actualWeapon);
				int upgradeReloadingCost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetReloadingWeaponLevelCost(actualWeapon);
				int upgradeSpreadCost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetSpreadWeaponLevelCost(actualWeapon);
				int upgradeAmmoCost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetAmmoWeaponLevelCost(actualWeapon);
				ObscuredInt coins = playerData.coins;

				// Hint 4 needs the revolver selected and enough coins for at least one of the four
				// upgrades. For example, 50 coins against costs of 60, 40, 80 and 90 passes on the
				// reloading cost.
				bool weaponTest = actualWeapon == EWeaponId.Revolver;
				bool coinsTest = (
					coins >= upgradeDamageCost ||
					coins >= upgradeReloadingCost ||
					coins >= upgradeSpreadCost ||
					coins >= upgradeAmmoCost);

				return weaponTest && coinsTest;
			} else if (pIndex == HINT_5_BUY_2ND_GUN) {

				bool isShopMenu = false;
				CMenuBase actualMenu = CSingleton<CMainMenuController>.Instance.menuManager.GetActualMenu();
				if (actualMenu != null) {
					isShopMenu = actualMenu.GetMenuId() == (int)EGameMenuId.MainMenu_GunSelect;
				}

				CPlayerWeaponData pistol;
				playerData.weapons.TryGetValue(EWeaponId.Pistol, out pistol);
				if (pistol == null) {
					Debug.LogError("Pistol nenalezena!");
					pistol = new CPlayerWeaponData { unlocked = true };
				}

				ObscuredInt coins = playerData.coins;
				CConfigPlayerWeaponProjectile config = (CConfigPlayerWeaponProjectile)CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[EWeaponId.Pistol];
				int priceNoCoins = config.costFullGun;

				bool isRevolverWeaponActive = CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.GetActualCWeaponInfo().gun == EWeaponId.Revolver;
				bool sixMonthsPassed = day >= DAY_SINCE_SHOW_HINT_5_BUY_2ND_GUN;
				// All five conditions must hold: the gun-select menu is open, the day is at least
				// 11, the coins cover the pistol's full price, the pistol is still locked and the
				// revolver is selected.
				return isShopMenu && sixMonthsPassed && coins >= priceNoCoins && !pistol.unlocked && isRevolverWeaponActive;
			} else if (pIndex == HINT_6_GO_TO_SHOP ||
					   pIndex == HINT_7_GET_FREE_GIFT) {
				CConfigShopItemBase grenade;
				CSingleton<CZombieKiller>.Instance.ShopItemDataManager.configShopItemsDic.TryGetValue(EShopItemID.Grenade, out grenade);
				if (grenade == null) {
					Debug.LogError("Grenade config is missing!");
					return false;
				}
				CConfigShopItemBase sniperAmmo;
				CSingleton<CZombieKiller>.Instance.ShopItemDataManager.configShopItemsDic.TryGetValue(EShopItemID.SniperAmmo, out sniperAmmo);
				if (sniperAmmo == null) {
					Debug.LogError("SniperAmmo config is missing!");
					return false;
				}
				// Rejected only when both gift counts are zero; one non-zero count is enough.
				if (((CConfigConsumableShopItem)grenade).numberInGiftPack == 0 && ((CConfigConsumableShopItem)sniperAmmo).numberInGiftPack == 0) {
					Debug.LogError("Grenade and Ammo number in gift pack is 0!");
					return false;
				}

				return day >= CScriptableSingleton<CConfigGame>.Instance.GetDaySinceShopButtonVisible();
			}

			// Hint 2 and any other index fall through to true.
			return true;
		}

		void TryShowHintBuySecondGun() {
			SetActiveHint(HINT_5_BUY_2ND_GUN);
		}

		#endregion 
	}
}
