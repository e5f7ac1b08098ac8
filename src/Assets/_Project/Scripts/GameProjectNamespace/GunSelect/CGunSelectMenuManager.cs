/*
 * Runs the gun carousel in the gun select menu: guns holds one GameObject per gun in purchase
 * order, and only the one at actualGun is shown. SetActualGun wraps the index and writes it to the
 * settings, and several getters read it back from settings.Actualgun, so the two must stay in
 * step. A locked gun can be bought only when the gun before it is owned; TestToUnlockedGun decides
 * this and SetAvailableGun switches the locked, buy and info blocks. Each purchase spends coins
 * through the coins controller, writes the changed CPlayerWeaponData back to weaponDataManager,
 * then refreshes the gun and panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
    public class CGunSelectMenuManager : CExtendedMonoBehaviour
    {
        #region Enums
        [Flags]
        public enum EGunPack : byte
        {
            Desert = 0,
            AK47 = 1,
            M4A1 = 2,
        }

        #endregion Enums

        #region Parameters

        [Header("Gun select - list of guns"), Tooltip("Povinne. Doplni se pole vsech zbrani."), SerializeField]
        private GameObject[] guns;

        [Header("Gun select UI references"), Tooltip("Povinne. Ref na block s infem o zbrani."), Space(5), SerializeField]
        private GameObject panelBelow;
        [Tooltip("Povinne. Ref na block s infem o nedostupne zbrani."), SerializeField]
        private GameObject lockedBlock;
        [Tooltip("Povinne. Refferencia na časť locked blocku pracujucou z nakupom."), SerializeField]
        private GameObject lockedBlockBuyPart;
        [Tooltip("Povinne. Refferencia lock Image locked blocku."), SerializeField]
        private Image lockImage;
        [Tooltip("Povinne. Refferencia na locked info tooltip."), SerializeField]
        private GameObject gunLockedInfo;
        [Tooltip("Povinné. Nápověda pro nákup další zbraně."), SerializeField]
        private GameObject nextGunAvailableInfo;

        [Tooltip("Povinne. Ref gun select left button."), SerializeField, Space(10)]
        public Button leftGunSelectButton;
        [Tooltip("Povinne. Ref gun select right button."), SerializeField]
        public Button rightGunSelectButton;

        [Tooltip("Povinne. Ref na block s infem o zbrani."), Header("Gun select controllers"), SerializeField, Space(5)]
        public CPanelBelowController panelBelowController;

        /// <summary>
        /// Index into guns of the gun on show, kept between 0 and guns.Length - 1 by SetActualGun.
        /// </summary>
        private int actualGun;

        /// <summary>
        /// Config of the gun on show, reloaded by RefreshActualGun; only projectile configs are
        /// stored.
        /// </summary>
        public CConfigPlayerWeaponProjectile actualGunInfo;
        #endregion Parameters


        #region Unity callbacks
        private void Awake()
        {
            // An empty guns array is logged here but not stopped.
            if (guns.Length < 1)
            {
                CDebug.LogError("Nejsou nastavene zadne zbrane !!");
            }
            // All guns start hidden; SetActualGun in Start shows the selected one.
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
        }

        private void Start()
        {
            // Starts on the gun stored in settings; SetActualGun wraps an out-of-range value.
            SetActualGun(CSingleton<CZombieKiller>.Instance.settings.Actualgun);

            TestToUnlockedGun();
            RefreshPanelInfo();
            RefreshNextGunAvailableInfo();
            // The next-gun hint depends on coins, so it is rechecked whenever the coin count
            // changes.
            CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.OnChangeCoins += RefreshNextGunAvailableInfo;
            panelBelowController.SetGunInfo(actualGunInfo);
        }

        #endregion Unity callbacks

        #region Callbacks

        private void RefreshNextGunAvailableInfo()
        {
            // On the last gun there is no next gun, and the hint is left as it was.
            if ((actualGun + 1) >= guns.Length)
            {
                return;
            }

            EWeaponId gunId = GetActualCWeaponInfo().gun;
            CPlayerWeaponData gunPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(gunId);

            // Stays int.MaxValue as the price when the next gun's config is not a projectile
            // config.
            int nextGunCoinsToBuy = int.MaxValue;
            EWeaponId nextGunId = guns[actualGun + 1].GetComponent<CWeaponInfo>().gun;
            if (GetConfigPlayerWeapon(nextGunId) is CConfigPlayerWeaponProjectile)
            {
                CConfigPlayerWeaponProjectile nextGunConfig = (CConfigPlayerWeaponProjectile)GetConfigPlayerWeapon(nextGunId);
                nextGunCoinsToBuy = nextGunConfig.costFullGun;
            }

            CPlayerWeaponData nextGunPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(nextGunId);
            // Despite its name this holds the next gun's unlocked flag, so !nextGunIsLocked below
            // is true while the next gun is still locked.
            bool nextGunIsLocked = nextGunPlayerWeaponData.unlocked;
            bool hasEnoughCoinsForNextGun = CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(nextGunCoinsToBuy);
            // The hint shows only when the current gun is owned, the next is not, the next isn't
            // the pistol, and the coins cover its full price.
            if (gunPlayerWeaponData.unlocked 
                && !nextGunIsLocked 
                && nextGunId != EWeaponId.Pistol
                && hasEnoughCoinsForNextGun)
            {
                nextGunAvailableInfo.SetActive(true);
            }
            else
            {
                nextGunAvailableInfo.SetActive(false);
            }

        }

        public void SwapActualGun(int pIndexIncrement,float pGunChangeDuration = 0f)
        {
            // Relative step that SetActualGun wraps, so -1 from index 0 goes to the last gun.
            SetActualGun(actualGun + pIndexIncrement, pGunChangeDuration);
        }

        public void BeforeSwapGunAction()
        {
            panelBelowController.StopBuyGunButtonPulse();
        }

        public void AfterSwapGunAction()
        {
            CheckWeaponIndexInGunSelect();
        }

        public void BuyGun()
        {
            // SpendCoins gates the whole purchase; when it returns false nothing else changes.
            if( CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(actualGunInfo.costFullGun))
            {
                CSingleton<CMainMenuController>.Instance.effectsManager.BuyWeaponEffect();
                // The data is fetched, changed and stored back with SetPlayerWeaponData, so the
                // unlock reaches weaponDataManager.
                CPlayerWeaponData tempPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun);
                tempPlayerWeaponData.unlocked = true;
                CSingleton<CZombieKiller>.Instance.weaponDataManager.SetPlayerWeaponData(GetActualCWeaponInfo().gun, tempPlayerWeaponData);
                CSingleton<CGoogleAnalyticsZK>.Instance.LogGBBuyGun(GetActualCWeaponInfo().gun.ToString(), CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                // AK47, M4A1 and Uzi each unlock their own achievement; other guns unlock none.
                if (GetActualCWeaponInfo().gun == EWeaponId.AK47)
                {
                    CSingleton<CZombieKiller>.Instance.googlePlayServices.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BUY_AK47");
                }
                else if (GetActualCWeaponInfo().gun == EWeaponId.M4A1)
                {
                    CSingleton<CZombieKiller>.Instance.googlePlayServices.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BUY_M4A1");
                }
                else if (GetActualCWeaponInfo().gun == EWeaponId.Uzi)
                {
                    CSingleton<CZombieKiller>.Instance.googlePlayServices.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BUY_UZI");
                }
                // First-pass analytics are skipped in the tutorial mode and receive the gun's
                // 1-based position.
                if (CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial)
                {
                    CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendBuyGunFirstPass(GetActualCWeaponInfo().gun.ToString(), (actualGun + 1));
                }
                // Redraws the locked and buy blocks now that the gun is owned.
                TestToUnlockedGun();
            }
        }

        public void BuyDamage()
        {
            // Coins are spent only while the level is below actualGunInfo.maxLevel: with maxLevel
            // 5, a gun at levelDamage 5 costs nothing and stays at 5.
            int cost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetDamageWeaponLevelCost(actualGunInfo.WeaponID);
            bool upgraded = false;
            if(CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(actualGunInfo.WeaponID).levelDamage >= actualGunInfo.maxLevel)
            {
                upgraded = true;
            }
            // The && short-circuits, so SpendCoins isn't called once the cap is reached.
            if (upgraded == false && CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(cost))
            {
                CPlayerWeaponData tempPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun);
                tempPlayerWeaponData.levelDamage += 1;
                CSingleton<CZombieKiller>.Instance.weaponDataManager.SetPlayerWeaponData(GetActualCWeaponInfo().gun, tempPlayerWeaponData);
                // RefreshActualGun reloads the config, and RefreshPanelInfo then redraws the stats
                // with the new level.
                RefreshActualGun();
                RefreshPanelInfo();
            }
        }

        public void BuyAmmo()
        {
            // Same cap-then-spend pattern as BuyDamage, for the ammo level.
            int cost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetAmmoWeaponLevelCost(actualGunInfo.WeaponID);
            bool upgraded = false;
            if (CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(actualGunInfo.WeaponID).levelAmmo >= actualGunInfo.maxLevel)
            {
                upgraded = true;
            }

            if (upgraded == false && CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(cost))
            {
                CPlayerWeaponData tempPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun);
                tempPlayerWeaponData.levelAmmo += 1;
                CSingleton<CZombieKiller>.Instance.weaponDataManager.SetPlayerWeaponData(GetActualCWeaponInfo().gun, tempPlayerWeaponData);
                RefreshActualGun();
                RefreshPanelInfo();
            }
        }

        public void BuySpread()
        {
            // Same pattern, for the spread level.
            int cost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetSpreadWeaponLevelCost(actualGunInfo.WeaponID);
            bool upgraded = false;
            if (CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(actualGunInfo.WeaponID).levelSpread >= actualGunInfo.maxLevel)
            {
                upgraded = true;
            }

            if (upgraded == false && CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(cost))
            {
                CPlayerWeaponData tempPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun);
                tempPlayerWeaponData.levelSpread += 1;
                CSingleton<CZombieKiller>.Instance.weaponDataManager.SetPlayerWeaponData(GetActualCWeaponInfo().gun, tempPlayerWeaponData);
                RefreshActualGun();
                RefreshPanelInfo();
            }
        }

        public void BuyReloading()
        {
            // Same pattern, for the reloading level.
            int cost = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetReloadingWeaponLevelCost(actualGunInfo.WeaponID);
            bool upgraded = false;
            if (CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(actualGunInfo.WeaponID).levelReloading >= actualGunInfo.maxLevel)
            {
                upgraded = true;
            }

            if (upgraded == false && CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(cost))
            {
                CPlayerWeaponData tempPlayerWeaponData = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun);
                tempPlayerWeaponData.levelReloading += 1;
                CSingleton<CZombieKiller>.Instance.weaponDataManager.SetPlayerWeaponData(GetActualCWeaponInfo().gun, tempPlayerWeaponData);
                RefreshActualGun();
                RefreshPanelInfo();
            }
        }

        public bool IsPossibleBuyDamage()
        {
            // Unconditional; the level cap is checked in BuyDamage itself.
            return true;
        }

        public GameObject GetActualGun()
        {
            // Reloads the index from settings and overwrites actualGun, so this getter has a side
            // effect; an index outside guns throws.
            actualGun = CSingleton<CZombieKiller>.Instance.settings.Actualgun;
            return guns[actualGun];
        }

        public bool GunsAreInitialized()
        {
            if (guns == null || guns.Length == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public GameObject GetPreviousGun(int numGunsBeforeActual)
        {
            actualGun = CSingleton<CZombieKiller>.Instance.settings.Actualgun;
            // No wrap here, unlike SetActualGun: at index 1, asking for 2 guns back gives -1 and
            // returns null.
            if ((actualGun - numGunsBeforeActual) >= 0)
            {
                return guns[actualGun - numGunsBeforeActual];
            }
            else
            {
                return null;
            }

        }

        public void RefreshPanelInfo()
        {
            panelBelowController.SetGunInfo(actualGunInfo);
            // Also updates the locked and buy blocks; the full-gun price is passed only for a
            // locked gun.
            bool weaponIsUnlocked = TestToUnlockedGun();
            if (!weaponIsUnlocked)
            {
                panelBelowController.SetCostForBuyGun(actualGunInfo.costFullGun);
            }
        }
        #endregion Callbacks

        private void SetActualGun(int pGunIndex, float pGunChangeDuration = 0f)
        {
            // Remembers the gun being left so it can be hidden after the swap duration.
            int actualGunCache = actualGun;
           
            CTimerExtensionsForMonoBehaviour.Timer(this, () => 
            {
                // Runs after pGunChangeDuration and compares against actualGun at that moment: the
                // old gun is hidden if the selection has moved on, or always when the change is
                // immediate; RefreshActualGun shows the new one.
                if (actualGunCache != actualGun || pGunChangeDuration <= 0f) guns[actualGunCache].SetActive(false);
            },pGunChangeDuration,true);

            actualGun = pGunIndex;

            // Wraps both ways: with 3 guns, -1 becomes 2 and 3 becomes 0.
            if (actualGun < 0)
            {
                actualGun = guns.Length - 1;
            }
            if (actualGun > guns.Length - 1)
            {
                actualGun = 0;
            }
            // Updates the arrow buttons for the new index.
            AfterSwapGunAction();
            CSingleton<CZombieKiller>.Instance.SetLastGunInGunSelectMenu(actualGun);
            // Also stored in settings, because GetActualGun and GetPreviousGun read the index back
            // from there.
            CSingleton<CZombieKiller>.Instance.settings.Actualgun = actualGun;
            
            RefreshActualGun();
        }


        public void RefreshActualGun()
        {
            // Rechecks the hint for the new index before the config lookup.
            RefreshNextGunAvailableInfo();

            if (GetConfigPlayerWeapon(guns[actualGun].GetComponent<CWeaponInfo>().gun) is CConfigPlayerWeaponProjectile)
            {
                actualGunInfo = (CConfigPlayerWeaponProjectile)GetConfigPlayerWeapon(guns[actualGun].GetComponent<CWeaponInfo>().gun);
            }
            else
            {
                // On a non-projectile config the gun isn't shown, and actualGunInfo and the
                // selected weapon keep their previous values.
                CDebug.LogError("CGunSelectMenuManager -> RefreshActualGun -> config is not CConfigPlayerWeaponProjectile");
                return;
            }
            guns[actualGun].SetActive(true);
            // The game starts with exactly this one weapon selected.
            CSingleton<CZombieKiller>.Instance.selectedWeaponsForGame = new EWeaponId[] { actualGunInfo.WeaponID };


        }

        private bool TestToUnlockedGun()
        {
            // Decides three flags for the current gun. An owned gun needs neither of the others. A
            // locked gun can be bought when it is first in the list or the previous gun is owned.
            // Otherwise the locked tooltip shows when the gun two back is owned or doesn't exist.
            // Example with guns A, B, C where only A is owned: on B it can be bought; on C it
            // cannot, and the tooltip shows because A is owned.
            bool weaponIsUnlocked = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetActualCWeaponInfo().gun).unlocked;

            bool prevWeaponIsUnlocked = false;
            bool showTooltipLocked = false;

            if (!weaponIsUnlocked)
            {
                if (GetPreviousCWeaponInfo(1) != null)
                {
                    if (CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetPreviousCWeaponInfo(1).gun).unlocked)
                    {
                        prevWeaponIsUnlocked = true;
                    }
                    else
                    {
                        prevWeaponIsUnlocked = false;
                        if (GetPreviousCWeaponInfo(2) != null)
                        {
                            if (CSingleton<CZombieKiller>.Instance.weaponDataManager.GetPlayerWeaponData(GetPreviousCWeaponInfo(2).gun).unlocked)
                            {
                                showTooltipLocked = true;
                            }
                            else
                            {
                                showTooltipLocked = false;
                            }
                        }
                        else
                        {
                            showTooltipLocked = true;
                        }
                    }
                }
                else
                {
                    prevWeaponIsUnlocked = true;
                    showTooltipLocked = false;
                }
            }
            SetAvailableGun(weaponIsUnlocked, prevWeaponIsUnlocked, showTooltipLocked);
            return weaponIsUnlocked;
        }

        /// <summary>
        /// Switches between three states. Owned shows the info panel and hides the locked block.
        /// Buyable shows the locked block without the lock image and enables purchase. Not yet
        /// buyable shows the lock image, disables purchase and shows the tooltip as
        /// showTooltipLocked says.
        /// </summary>
        private void SetAvailableGun(bool unlocked, bool availableToBuy, bool showTooltipLocked)
        {
            if (unlocked)
            {
                lockedBlock.SetActive(false);
                lockImage.gameObject.SetActive(true);

                lockedBlockBuyPart.SetActive(true);
                gunLockedInfo.SetActive(false);
                panelBelow.SetActive(true);
            }
            else
            {
                if (availableToBuy)
                {
                    lockedBlock.SetActive(true);
                    lockImage.gameObject.SetActive(false);
                    gunLockedInfo.SetActive(false);
                    panelBelowController.EnablePurchaseOfGun(true);


                    lockedBlockBuyPart.SetActive(true);
                    panelBelow.SetActive(false);
                }
                else
                {
                    lockedBlock.SetActive(true);
                    if (showTooltipLocked)
                    {
                        gunLockedInfo.SetActive(true);
                    }
                    else
                    {
                        gunLockedInfo.SetActive(false);
                    }

                    lockImage.gameObject.SetActive(true);
                    panelBelowController.EnablePurchaseOfGun(false);

                    lockedBlockBuyPart.SetActive(true);
                    panelBelow.SetActive(false);
                }
            }
        }

        public CWeaponInfo GetActualCWeaponInfo()
        {
            return GetActualGun().GetComponent<CWeaponInfo>();
        }

        private CWeaponInfo GetPreviousCWeaponInfo(int numGunsBeforeActual)
        {
            if(GetPreviousGun(numGunsBeforeActual) != null)
            {
                // GetPreviousGun runs twice here, and each call reads the index back from
                // settings.
                return GetPreviousGun(numGunsBeforeActual).GetComponent<CWeaponInfo>();
            }
            else
            {
                return null;
            }
        }


        private CConfigPlayerWeaponBase GetConfigPlayerWeapon(EWeaponId pWeaponId)
        {
            // The dictionary indexer throws KeyNotFoundException for a weapon with no config.
            return CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[pWeaponId];
        }

        private void CheckWeaponIndexInGunSelect()
        {
            // The arrows hide at either end even though SetActualGun wraps; with a single gun both
            // are hidden.
            if (actualGun == 0)
            {
                leftGunSelectButton.gameObject.SetActive(false);
            }
            else
            {
                leftGunSelectButton.gameObject.SetActive(true);
            }
            if (actualGun == guns.Length - 1)
            {
                rightGunSelectButton.gameObject.SetActive(false);
            }
            else
            {
                rightGunSelectButton.gameObject.SetActive(true);
            }
        }
    }
}
