/*
 * Lower panel of the gun-select screen. It holds four upgrade rows (damage, ammo, spread,
 * reloading), the buy-gun button, and the start button's boss and bonus icons. SetGunInfo must run
 * before any refresh or upgrade button, because those all read the stored gunInfo. After that,
 * each coin change refreshes the rows and the buy button through the subscription made in Start.
 * Upgrade buttons check the player's coins against the weapon data manager's cost, then hand the
 * purchase to the gun-select menu manager.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CPanelBelowController : CExtendedMonoBehaviour
    {

        [Tooltip("")]
        [SerializeField]
        private CWeaponProperty damage;
        [Tooltip("")]
        [SerializeField]
        private CWeaponProperty ammo;

        [Tooltip("")]
        [SerializeField]
        private CWeaponProperty spread;
        [Tooltip("")]
        [SerializeField]
        private CWeaponProperty reloading;

        /// <summary>
        /// Null until SetGunInfo runs; the upgrade buttons, RefreshPanels and the parameterless
        /// refresh all dereference it.
        /// </summary>
        private CConfigPlayerWeaponProjectile gunInfo;

        [Tooltip("Povinne.")]
        [Space(10)]
        [SerializeField]
        private Text costForBuyGun;
        [Tooltip("Povinne.")]
        [SerializeField]
        private Button buyUnlockedButton;


        /// <summary>
        /// Refference to start button
        /// </summary>
        [Space(10)]
        [Tooltip("Refference to start button")]
        [SerializeField]
        private Button startButton;
        /// <summary>
        /// Refference to start button Boss icon
        /// </summary>
        [Tooltip("Refference to start button Boss icon")]
        [SerializeField]
        private Image startButtonBossIcon;
        /// <summary>
        /// Refference to start button Bonus icon
        /// </summary>
        [Tooltip("Refference to start button Bonus icon")]
        [SerializeField]
        private Image startButtonBonusIcon;

        /// <summary>
        /// Scale animation on the buy button's GameObject, used to pulse the button while the gun
        /// is affordable.
        /// </summary>
        private CScaleAnimationComponent buyUnlockedButtonAnimation;

        /// <summary>
        /// Starts true and is changed only by EnablePurchaseOfGun. The buy button becomes
        /// interactable only while it is true.
        /// </summary>
        private bool gunIsAvailableForPurchase = true;

        private void Awake()
        {
            buyUnlockedButtonAnimation = buyUnlockedButton.gameObject.GetComponent<CScaleAnimationComponent>();
        }

        #region Unity

        public void Start()
        {
            // From here on, every coin change refreshes the upgrade rows and the buy button, so
            // gunInfo must be set by the time coins change.
            CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.OnChangeCoins += RefreshPanels;

            // The icons follow the player's current level. A Boss level shows only the boss icon,
            // a Bonus level shows only the bonus icon, and any other type hides both. When
            // GetLevelInfo returns null, both icons keep their previous state.
            CLevelInfo levelData = CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel());
            if (levelData != null)
            {
                if (levelData.levelType == ELevelType.Boss)
                {
                    startButtonBossIcon.gameObject.SetActive(true);
                }
                else
                {
                    startButtonBossIcon.gameObject.SetActive(false);
                }

                if (levelData.levelType == ELevelType.Bonus)
                {
                    startButtonBonusIcon.gameObject.SetActive(true);
                }
                else
                {
                    startButtonBonusIcon.gameObject.SetActive(false);
                }
            }
        }

        #endregion
        public void SetGunInfo(CConfigPlayerWeaponProjectile pGunInfo)
        {
            gunInfo = pGunInfo;
            // Dual weapons show doubled damage and doubled damage gain. For example, a damage of
            // 12.7 shows as 25, because the int cast truncates 25.4.
            int bonus = 1;

            if (CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[pGunInfo.WeaponID].dualWeapon == true)
            {
                bonus = 2;
            }

            damage.value.text = CMenuEffect.GetNumber((int)(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponDamageForActualLevel(pGunInfo.WeaponID) * bonus), "{0:#,0}");
            damage.price.text = CMenuEffect.GetNumber(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetDamageWeaponLevelCost(pGunInfo.WeaponID), "{0:#,0}");
            damage.valueAdd.text = CMenuEffect.GetPlusMinusNumberF(pGunInfo.damageAdd * bonus);
            // Each progress bar shows the player's current upgrade level for that property of this
            // weapon.
            damage.progressbar.SetProgressLevel(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(pGunInfo.WeaponID).levelDamage);

            ammo.value.text = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponAmmoForActualLevel(pGunInfo.WeaponID).ToString();
            ammo.price.text = CMenuEffect.GetNumber(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetAmmoWeaponLevelCost(pGunInfo.WeaponID), "{0:#,0}");
            ammo.valueAdd.text = CMenuEffect.GetPlusMinusNumberF(pGunInfo.ammoAdd);
            ammo.progressbar.SetProgressLevel(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(pGunInfo.WeaponID).levelAmmo);

            // Spread is shown multiplied by 10 with a percent sign, so a stored spread of 0.5
            // reads 5%. The gain uses the same factor.
            float multiplier = 10f;
            spread.value.text = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponSpreadForActualLevel(pGunInfo.WeaponID) * (multiplier) + "%";
            spread.price.text = CMenuEffect.GetNumber(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetSpreadWeaponLevelCost(pGunInfo.WeaponID), "{0:#,0}");
            spread.valueAdd.text = CMenuEffect.GetPlusMinusNumberF(pGunInfo.spreadAdd * multiplier);
            spread.progressbar.SetProgressLevel(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(pGunInfo.WeaponID).levelSpread);

            // Reloading time is shown as a plain number with an s suffix and no number formatting.
            reloading.value.text = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponReloadingForActualLevel(pGunInfo.WeaponID) + "s"; ;
            reloading.price.text = CMenuEffect.GetNumber(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetReloadingWeaponLevelCost(pGunInfo.WeaponID), "{0:#,0}");
            reloading.valueAdd.text = CMenuEffect.GetPlusMinusNumberF(pGunInfo.reloadingAdd);
            reloading.progressbar.SetProgressLevel(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(pGunInfo.WeaponID).levelReloading);

            // Updates each row's buy state for the new weapon's levels and costs.
            RefreshBellowButtons();

        }

        #region Buy

        /// <summary>
        /// Does nothing when the player cannot afford the current damage upgrade cost. Otherwise
        /// the menu manager's BuyDamage runs and the currency effect plays. The other three buttons
        /// follow the same pattern.
        /// </summary>
        public void button_Damage()
        {
            if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetDamageWeaponLevelCost(gunInfo.WeaponID)))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.BuyDamage();
                CSingleton<CMainMenuController>.Instance.effectsManager.DamageButtonCurrencyEffect();
            }
        }

        public void button_Ammo()
        {
            if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetAmmoWeaponLevelCost(gunInfo.WeaponID)))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.BuyAmmo();
                CSingleton<CMainMenuController>.Instance.effectsManager.AmmoButtonCurrencyEffect();
            }
        }



        public void button_Spread()
        {
            if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetSpreadWeaponLevelCost(gunInfo.WeaponID)))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.BuySpread();
                CSingleton<CMainMenuController>.Instance.effectsManager.SpreadButtonCurrencyEffect();
            }
        }

        public void button_Reloading()
        {
            if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetReloadingWeaponLevelCost(gunInfo.WeaponID)))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.gunSelectMenuManager.BuyReloading();
                CSingleton<CMainMenuController>.Instance.effectsManager.ReloadingButtonCurrencyEffect();
            }
        }

        #endregion

        #region Buy GUn

        /// <summary>
        /// Shows the given cost and checks the buy button against that cost rather than against
        /// gunInfo.costFullGun.
        /// </summary>
        public void SetCostForBuyGun(int pCost)
        {
            costForBuyGun.text = CMenuEffect.GetNumber(pCost, "{0:#,0}");
            RefreshBuyGunButton(pCost);
        }

        public void StopBuyGunButtonPulse()
        {
            if (buyUnlockedButtonAnimation.ActivatedPulse())
                buyUnlockedButtonAnimation.StopPulseInstant();
        }

        #endregion

        /// <summary>
        /// Coin-change handler. Its buy-button check uses gunInfo.costFullGun, not a cost passed
        /// earlier to SetCostForBuyGun.
        /// </summary>
        public void RefreshPanels()
        {
            RefreshBellowButtons();
            RefreshBuyGunButton();

        }

        private void RefreshBuyGunButton()
        {
            RefreshBuyGunButton(-1);
        }
        /// <summary>
        /// A negative cost means gunInfo.costFullGun is used. When the player has enough coins and
        /// purchase is enabled, the button becomes interactable and starts pulsing if it is not
        /// already. Otherwise it is only made non-interactable.
        /// </summary>
        private void RefreshBuyGunButton(int pCost = -1)
        {
            int cost = pCost;
            if (cost < 0)
                cost = gunInfo.costFullGun;
            if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(cost) && gunIsAvailableForPurchase == true)
            {
                buyUnlockedButton.interactable = true;

                if (!buyUnlockedButtonAnimation.ActivatedPulse())
                {
                    buyUnlockedButtonAnimation.StartPulse();
                }
            }
            else
            {
                buyUnlockedButton.interactable = false;
            }

        }

        /// <summary>
        /// Disabling affects the button at once. Enabling only sets the flag; the button becomes
        /// interactable at the next refresh where the player has enough coins.
        /// </summary>
        public void EnablePurchaseOfGun(bool canPurchase)
        {
            gunIsAvailableForPurchase = canPurchase;
            if (!canPurchase)
            {
                buyUnlockedButton.interactable = false;
            }
        }

        /// <summary>
        /// A property counts as maxed when its level is at or above gunInfo.maxLevel, for example
        /// level 10 with maxLevel 10. Each row gets its current cost and that flag.
        /// </summary>
        private void RefreshBellowButtons()
        {
            bool isMaxDamageLevel = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(gunInfo.WeaponID).levelDamage >= gunInfo.maxLevel;
            bool isMaxAmmoLevel = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(gunInfo.WeaponID).levelAmmo >= gunInfo.maxLevel;
            bool isMaxSpreadLevel = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(gunInfo.WeaponID).levelSpread >= gunInfo.maxLevel;
            bool isMaxReloadingLevel = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(gunInfo.WeaponID).levelReloading >= gunInfo.maxLevel;

            damage.Refresh(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetDamageWeaponLevelCost(gunInfo.WeaponID), isMaxDamageLevel);
            ammo.Refresh(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetAmmoWeaponLevelCost(gunInfo.WeaponID), isMaxAmmoLevel);
            spread.Refresh(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetSpreadWeaponLevelCost(gunInfo.WeaponID), isMaxSpreadLevel);
            reloading.Refresh(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetReloadingWeaponLevelCost(gunInfo.WeaponID), isMaxReloadingLevel);
        }
    }
}
