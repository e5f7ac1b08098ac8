/*
 * Receives clicks on hint overlays and performs the real menu action behind each one, such as
 * buying a gun, upgrading, opening level select or the shop, or taking the gift. It then advances
 * the manager's active hint with ShowNextPart. Some handlers chain into another group through
 * SetActiveHint or clear isAnyHintActive so that a following hint can start. Every handler reads
 * hintManager.activeHint, so a hint must already have been started.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZombieKiller {
	public class CUIHintManager : CExtendedMonoBehaviour, IPointerDownHandler {
		#region Reference

		[SerializeField]
		CHintManager hintManager;

		[SerializeField]
		CUIGunMenu cuiGunMenu;

		[SerializeField]
		CUIGunSelectorMenu cuiGunSelectMenu;

		[SerializeField]
		CPanelBelowController panelBelow;

		#endregion

		#region Refrence hint v menu

		[SerializeField]
		CHintWeaponPropertyCopy buttonDamage;
		[SerializeField]
		CHintWeaponPropertyCopy buttonAmmo;
		[SerializeField]
		CHintWeaponPropertyCopy buttonSpread;
		[SerializeField]
		CHintWeaponPropertyCopy buttonReloading;
		#endregion

		#region Monobehavior

		/// <summary>
		/// True while no revolver level is above 1. The first upgrade click through a hint only
		/// refreshes the hint's copy of that row, and the next click finishes the upgrade hint.
		/// </summary>
		bool firstUpgrade = true;

		void Awake() {
			CAssert.AutoCheck(this);
			CPlayerWeaponData pistol = CSingleton<CZombieKiller>.Instance.GetPlayerData().weapons[EWeaponId.Revolver];
			firstUpgrade = !(pistol.levelAmmo > 1 || pistol.levelDamage > 1 || pistol.levelReloading > 1 || pistol.levelSpread > 1);
		}

		#endregion

		#region Veřejné metody

		public void OnPointerDown(PointerEventData eventData) {
			// A press anywhere on this element advances the active hint.
			hintManager.activeHint.GetActivePart().ShowNextPart();
		}

		#region Hint popup texts

		public void button_hint_1_buyGun() {
			cuiGunMenu.button_BuyGun();
			hintManager.activeHint.GetActivePart().ShowNextPart();
			// Starts the upgrade hint only if the step above ended its group and cleared
			// isAnyHintActive. Otherwise SetActiveHint returns without showing anything.
			hintManager.SetActiveHint(CHintManager.HINT_2_UPGRADE);
		}

		#region Screen upgrade

		public void button_hint_2_upgradeDamage() {
			panelBelow.button_Damage();
			if (firstUpgrade) {
				buttonDamage.RefreshValue();
				firstUpgrade = false;
			} else {
				FinishHint2_Upgrade();
			}
		}

		public void button_hint_2_upgradeAmmo() {
			panelBelow.button_Ammo();
			if (firstUpgrade) {
				buttonAmmo.RefreshValue();
				firstUpgrade = false;
			} else {
				FinishHint2_Upgrade();
			}
		}

		public void button_hint_2_upgradeSpread() {
			panelBelow.button_Spread();
			if (firstUpgrade) {
				buttonSpread.RefreshValue();
				firstUpgrade = false;
			} else {
				FinishHint2_Upgrade();
			}
		}

		public void button_hint_2_upgradeRealoading() {
			panelBelow.button_Reloading();
			if (firstUpgrade) {
				buttonReloading.RefreshValue();
				firstUpgrade = false;
			} else {
				FinishHint2_Upgrade();
			}
		}

		#endregion

		public void button_hint_3_LevelSelect() {
			cuiGunSelectMenu.button_LevelSelectMapButton();
			hintManager.activeHint.GetActivePart().ShowNextPart();
		}

		void FinishHint2_Upgrade() {
			hintManager.activeHint.GetActivePart().ShowNextPart();
			hintManager.SetActiveHint(CHintManager.HINT_3_START_GAME);

			// activeHint is still the group that just advanced, unless the start-game hint was
			// shown. When it is the second-upgrade group, the hint is ended and stored as
			// complete.
			if (hintManager.activeHint.GetGroupIndex() == CHintManager.HINT_4_UPGRADE_2) {
				hintManager.isAnyHintActive = false;
				CSingleton<CZombieKiller>.Instance.HintDataManager.SetHintGroupComplete(CHintManager.HINT_4_UPGRADE_2, true);
			}
		}

		public void button_hint_nextGun() {
			cuiGunMenu.button_SetPrevGun();
			hintManager.activeHint.GetActivePart().ShowNextPart();
		}

		public void button_hint_buy2ndGun() {
			cuiGunMenu.button_BuyGun();
			
			hintManager.activeHint.GetActivePart().ShowNextPart();

			// Cleared here so that SetActiveHint can start the shop hint straight away.
			CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive = false;
			hintManager.SetActiveHint(CHintManager.HINT_6_GO_TO_SHOP);
		}

		public void button_hint_6_goToShop() {
			cuiGunSelectMenu.button_ShopMenu();
			hintManager.activeHint.GetActivePart().ShowNextPart();
			CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive = false;
		}


		public void button_hint_7_getFreeGift() {
			// The gift button is forced active before its click handler runs.
			CGiftItemButton gift = CSingleton<CMainMenuController>.Instance.shopMenuController.GetShopItemFromList(EShopItemID.None, true).giftButton;
			gift.gameObject.SetActive(true);
			gift.button_OnButtonClick();
			hintManager.activeHint.GetActivePart().ShowNextPart();
			CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive = false;

			CSingleton<CZombieKiller>.Instance.HintDataManager.SetHintGroupComplete(CHintManager.HINT_6_GO_TO_SHOP, true);
			CSingleton<CZombieKiller>.Instance.HintDataManager.SetHintGroupComplete(CHintManager.HINT_7_GET_FREE_GIFT, true);
		}
		#endregion Hint popup texts

		#endregion

		#region Neveřejné metody

		#endregion
	}
}
