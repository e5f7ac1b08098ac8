/*
 * Drives one quick-bar slot that either selects the default weapon (EShopItemID.None) or equips a
 * shop item, and shows the owned count and a highlight on the chosen slot. Init caches the item
 * id, fills in the UI and adds one click handler picked by that id. The handler locks the shared
 * CGameQuickBar through its quickBarEnabled flag and asks the weapon controller to switch. In the
 * switch callback it unlocks the bar, presses this slot and calls the bar's EnableAllButOne.
 * PressedButton keeps isPressed, the highlight and interactability in step, and sniper slots also
 * toggle the HUD aim slider.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CQuickBarButton : MonoBehaviour {
		[SerializeField]
		private Button button;
		/// <summary>
		/// Not serialized; Init reads it from the Image component on this slot's own GameObject.
		/// </summary>
		private Image buttonBorderImage;
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Image buttonHighlight;
		[SerializeField]
		private Image textBg;
		[SerializeField]
		private Text textNumOfItems;

		[SerializeField]
		private CGameQuickBar quickBar;

		private bool isInitialized;
		/// <summary>
		/// Set in Init; the count display, click handler, sniper hooks and sounds all branch on it.
		/// </summary>
		private EShopItemID cacheShopItemID;

		/// <summary>
		/// Starts true, so an id that matches no case in SetOnClickAction leaves the slot enabled.
		/// Once EnableButton(false) clears it, PressedButton no longer changes the highlight,
		/// interactability or isPressed.
		/// </summary>
		private bool buttonEnabled = true;

		/// <summary>
		/// Holds the same delegate that SetOnClickAction adds to the button, so other code can
		/// trigger the slot without a UI click.
		/// </summary>
		private Action _cachedButtonAction;
		public Action cachedButtonAction => _cachedButtonAction;

		/// <summary>
		/// Makes the click handlers ignore a click on the slot that is already chosen.
		/// </summary>
		private bool isPressed;
		

		private void Awake() {
		}


		/// <summary>
		/// The default-weapon slot hides the count background, shows "0" and starts pressed. Item
		/// slots show the player's current count and start unpressed.
		/// </summary>
		public void Init(Sprite quickBarButtonSprite, EShopItemID shopItemId) {
			buttonBorderImage = gameObject.GetComponent<Image>();

			if (shopItemId == EShopItemID.None) {
				textBg.gameObject.SetActive(false);
			}


			cacheShopItemID = shopItemId;

			gameObject.SetActive(true);
			buttonImage.sprite = quickBarButtonSprite;

			if (shopItemId == EShopItemID.None) {
				textNumOfItems.text = "0";
			} else {
				textNumOfItems.text = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(cacheShopItemID).count.ToString();
			}

			isInitialized = true;
			SetOnClickAction();

			if (shopItemId == EShopItemID.None) {
				PressedButton(true);
			} else {
				PressedButton(false);
			}
		}

		/// <summary>
		/// The pressed and unpressed hooks run before the enabled check, so a disabled sniper slot
		/// still toggles the aim slider; only the visuals and isPressed are skipped. A pressed slot
		/// is made non-interactable so it cannot be clicked again.
		/// </summary>
		public void PressedButton(bool pPressed) {
			if (pPressed) {
				OnButtonPressed();
			} else {
				OnButtonUnpressed();
			}

			if (!buttonEnabled) {
				return;
			}

			ShowButtonChosenHighlight(pPressed);
			SetInteractable(!pPressed);
			isPressed = pPressed;
		}

		/// <summary>
		/// Prekresli hodnotu o aktualnim mnozstvi itemu. Metodu je nutne volat vzdy po zmene hodnot itemu.
		/// </summary>
		public void RefreshButton() {
			// The default-weapon slot has no count. A count of 0 greys the slot out through
			// EnableButton(false), and nothing here enables it again when the count rises.
			if (cacheShopItemID != EShopItemID.None) {
				var num = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(cacheShopItemID).count;
				textNumOfItems.text = num.ToString();

				if (num == 0) {
					EnableButton(false);
				}
			}
		}

		private void SetOnClickAction() {
			// Every call adds a listener. Ids outside these four cases get no listener and no
			// cached action.
			switch (cacheShopItemID) {
				case EShopItemID.None:
					EnableButton(true);
					_cachedButtonAction = ShowDefaultWeapon;
					button.onClick.AddListener(ShowDefaultWeapon);
					break;
				case EShopItemID.FirstAidKid:
					EnableButton(true);
					_cachedButtonAction = UseFirstAidKit;
					button.onClick.AddListener(UseFirstAidKit);
					break;
				case EShopItemID.Grenade:
					EnableButton(true);
					_cachedButtonAction = ShowGrenade;
					button.onClick.AddListener(ShowGrenade);
					break;
				case EShopItemID.SniperAmmo:
					EnableButton(true);
					_cachedButtonAction = ShowSniperWeapon;
					button.onClick.AddListener(ShowSniperWeapon);
					break;
				default:
					break;
			}
		}



		/// <summary>
		/// Both guards must pass. Clearing quickBarEnabled before the switch makes every slot that
		/// shares this quick bar ignore clicks until the weapon controller runs the callback. The
		/// default weapon is index 0.
		/// </summary>
		private void ShowDefaultWeapon() {
			if (isPressed) {
				return;
			}
			if (!quickBar.quickBarEnabled) {
				return;
			}
			quickBar.quickBarEnabled = false;
			PlayBeforePressSoundEffects();
			quickBar.QuickbarWeaponSwitch();
			CSingleton<CGameController>.Instance.playerController.weaponController.SwitchToWeapon(0, () => {
				quickBar.quickBarEnabled = true;
				PressedButton(true);
				quickBar.EnableAllButOne(EShopItemID.None);
				PlayAfterPressSoundEffects(EShopItemID.None);
			});
		}

		/// <summary>
		/// Same lock, switch and unlock sequence as ShowDefaultWeapon, using the weapon
		/// controller's firstAidKitIndex.
		/// </summary>
		private void UseFirstAidKit() {
			if (isPressed) {
				return;
			}
			if (!quickBar.quickBarEnabled) {
				return;
			}
			quickBar.quickBarEnabled = false;
			PlayBeforePressSoundEffects();
			quickBar.QuickbarWeaponSwitch();
			CSingleton<CGameController>.Instance.playerController.weaponController.SwitchToWeapon(CSingleton<CGameController>.Instance.playerController.weaponController.firstAidKitIndex, () => {
				quickBar.quickBarEnabled = true;
				PressedButton(true);
				quickBar.EnableAllButOne(EShopItemID.FirstAidKid);
				PlayAfterPressSoundEffects(EShopItemID.FirstAidKid);
			});
		}

		/// <summary>
		/// Same sequence, using grenadeWeaponIndex.
		/// </summary>
		private void ShowGrenade() {
			if (isPressed) {
				return;
			}
			if (!quickBar.quickBarEnabled) {
				return;
			}
			quickBar.quickBarEnabled = false;
			PlayBeforePressSoundEffects();
			quickBar.QuickbarWeaponSwitch();
			CSingleton<CGameController>.Instance.playerController.weaponController.SwitchToWeapon(CSingleton<CGameController>.Instance.playerController.weaponController.grenadeWeaponIndex, () => {
				quickBar.quickBarEnabled = true;
				PressedButton(true);
				quickBar.EnableAllButOne(EShopItemID.Grenade);
				PlayAfterPressSoundEffects(EShopItemID.Grenade);
			});

		}

		/// <summary>
		/// Same sequence, using sniperWeaponIndex. PressedButton(true) in the callback then turns
		/// on the aim slider through OnButtonPressed.
		/// </summary>
		private void ShowSniperWeapon() {
			if (isPressed) {
				return;
			}
			if (!quickBar.quickBarEnabled) {
				return;
			}
			quickBar.quickBarEnabled = false;
			PlayBeforePressSoundEffects();
			quickBar.QuickbarWeaponSwitch();
			CSingleton<CGameController>.Instance.playerController.weaponController.SwitchToWeapon(CSingleton<CGameController>.Instance.playerController.weaponController.sniperWeaponIndex, () => {
				quickBar.quickBarEnabled = true;
				PressedButton(true);
				quickBar.EnableAllButOne(EShopItemID.SniperAmmo);
				PlayAfterPressSoundEffects(EShopItemID.SniperAmmo);
			});
		}

		private void PlayBeforePressSoundEffects() {
			CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.StandartButton);
		}

		/// <summary>
		/// The first aid kit and the grenade play EquipItem; the default weapon, sniper ammo and
		/// any other id play EquipGun.
		/// </summary>
		private void PlayAfterPressSoundEffects(EShopItemID pValue) {
			switch (pValue) {
				case EShopItemID.FirstAidKid:
					CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.EquipItem);
					break;
				case EShopItemID.Grenade:
					CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.EquipItem);
					break;
				case EShopItemID.None:
					CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.EquipGun);
					break;
				case EShopItemID.SniperAmmo:
					CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.EquipGun);
					break;
				default:
					CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.EquipGun);
					break;
			}
		}

		/// <summary>
		/// Clears the highlight in both cases. For example, disabling sets alpha to 0.6 on the
		/// icon, count background and count text, and enabling sets it back to 1.
		/// </summary>
		private void EnableButton(bool pEnable) {
			buttonEnabled = pEnable;
			button.interactable = pEnable;
			ShowButtonChosenHighlight(false);
			if (pEnable) {
				SetAlphaForElements(1);
			} else {
				SetAlphaForElements(0.6f);
			}
		}

		/// <summary>
		/// Only alpha changes, and each element keeps its RGB. The border and highlight images are
		/// not touched.
		/// </summary>
		private void SetAlphaForElements(float pValue) {
			buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, pValue);
			textBg.color = new Color(textBg.color.r, textBg.color.g, textBg.color.b, pValue);
			textNumOfItems.color = new Color(textNumOfItems.color.r, textNumOfItems.color.g, textNumOfItems.color.b, pValue);
		}

		private void ShowButtonChosenHighlight(bool pShowHighlight) {
			buttonHighlight.enabled = pShowHighlight;
		}

		private void SetInteractable(bool pInteractable) {
			button.interactable = pInteractable;
		}

		/// <summary>
		/// Only sniper slots react, by turning off the aim slider.
		/// </summary>
		public void WeaponSwitch() {
			OnBeforeButtonUnpressed();
		}

		private void OnBeforeButtonUnpressed() {
			if (cacheShopItemID == EShopItemID.SniperAmmo) {
				EnableSniperMode(false);
			}
		}

		/// <summary>
		/// Unlike WeaponSwitch, this deactivates the slider controller directly instead of calling
		/// EnableAimSlider(false).
		/// </summary>
		private void OnButtonUnpressed() {
			if (cacheShopItemID == EShopItemID.SniperAmmo) {
				CSingleton<CGameController>.Instance.hud.sniperModeSliderController.Deactivate();
			}
		}

		private void OnButtonPressed() {
			if (cacheShopItemID == EShopItemID.SniperAmmo) {
				EnableSniperMode(true);
			}
		}

		private void EnableSniperMode(bool pEnableSniperMode) {
			CSingleton<CGameController>.Instance.hud.EnableAimSlider(pEnableSniperMode);
		}
	}
}
