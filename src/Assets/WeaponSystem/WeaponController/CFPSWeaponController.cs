/*
 * Builds the player's weapon instances from game data under this object and gates every change of
 * weapon state. InitWeaponController must run first: it creates the weapons, activates the first
 * one and sets ActualWeapon, and it disables the controller when no weapon was created. SetState
 * is the single gate for transitions (Idle, Reloading, Attacking, SwitchingOff/On): it rejects
 * requests the current state forbids and passes the side effects to the active weapon. Weapons
 * poll State themselves, and the melee weapon sets it back to Idle after a swing. SwitchToWeapon
 * forces SwitchingOff, waits on a timer, swaps the active weapon, then forces SwitchingOn and
 * Idle.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolvoTix;

namespace ZombieKiller
{
    public class CFPSWeaponController : MonoBehaviour
    {//use for gameplay check of inputs
        [SerializeField] [Tooltip("Povinne.")] private Animator weaponCameraAnimator;
        /// <summary>
        /// Index into instantiatedGameWeapons of the active weapon. It is 0 until SwitchToWeapon
        /// changes it, which matches the weapon ActiveFirstGun turns on.
        /// </summary>
        private int actualWeaponIndex;
        private CFPSWeaponBase actualWeapon;
        /// <summary>
        /// Set by InstantiateWeapon to the list position of that weapon. It keeps its previous
        /// value, 0 by default, when that weapon is not created.
        /// </summary>
        public int sniperWeaponIndex;
        public int grenadeWeaponIndex;
        public int firstAidKitIndex;
        /// <summary>
        /// Config of the last weapon created before the special weapons and shop items are
        /// appended. ShooterTypeWeaponUpgrades and GetLastNonSpecialWeaponId read it.
        /// </summary>
        private CConfigPlayerWeaponBase lastNonSpecialWeaponConfig;
        private bool enabledController = true;
        /// <summary>
        /// Order is creation order: primary weapons first, then special items. Every stored index
        /// refers to positions in this list.
        /// </summary>
        private List<CFPSWeaponBase> instantiatedGameWeapons = new List<CFPSWeaponBase>();
        private bool _enabledCrosshair = true;
        #region PROPERTIES
        public bool EnabledController//pouzive sa pri Hacku a 2D/3D menu, pri RoundFinished - iba pri specialRound
        {
            get
            {
                return enabledController;
            }
        }
        public EWeaponState State { get; private set; }
        public bool IsAiming { get; private set; }
        public CFPSWeaponBase ActualWeapon { get { return actualWeapon; } set { actualWeapon = value; } }
        private bool canAim
        {
            get
            {
                // Aiming is refused while reloading and while the controller is disabled. Turning
                // aim off is not gated by this.
                return State != EWeaponState.Reloading && enabledController;
            }
        }
        private bool canIdle
        {
            get
            {
                return State != EWeaponState.Reloading; 
            }
        }
        private bool canReload
        {
            get
            {
                // Reload can start only from Idle, so it cannot start while attacking or
                // switching. The weapon can also refuse it; melee always does.
                return State == EWeaponState.Idle && ActualWeapon.CanReload(); 
            }
        }
        private bool canAttack
        {
            get
            {
                return State != EWeaponState.Reloading; 
            }
        }

        public bool enabledCrosshair
        {
            get
            {
                return _enabledCrosshair;
            }
            set
            {
                _enabledCrosshair = value;
            }
        }
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// Inicializacia <see cref="CFPSWeaponController"/>.
        /// </summary>
        public void InitWeaponController()
        {
            // With no weapons, the controller returns below with State left at None and
            // ActualWeapon unset. Later calls into ActualWeapon therefore depend on the Count
            // check in EnableController.
            State = EWeaponState.None;
            InstantiateAllWeapons();
            if (instantiatedGameWeapons.Count == 0)
            {
                enabledController = false;//lamacie na strelne zabrana - pocas ready to go
                return;
            }
            ActiveFirstGun();
            State = EWeaponState.Idle;
            // Reads the entry at actualWeaponIndex, which on first init is 0, the weapon
            // ActiveFirstGun just activated.
            ActualWeapon = instantiatedGameWeapons[actualWeaponIndex];
        }
        /// <summary>
        /// Zmeni stav zbrane.
        /// </summary>
        /// <param name="pState">P state.</param>
        public void SetState(EWeaponState pState, bool importantStateFromWeaponMustFinish = false)
        {
            // While disabled, requests are dropped unless forced. SwitchToWeapon forces its states
            // so a switch that has started still finishes.
            if (!enabledController && !importantStateFromWeaponMustFinish)//nastav stav, ale nevolaj dalsie veci - breaknut skor nez setnem state - specialRound a nove kolo
                return;

            // During SwitchingOff only SwitchingOn gets through, even when forced. For example,
            // SetState(Idle, true) here returns without effect.
            if (State == EWeaponState.SwitchingOff && pState != EWeaponState.SwitchingOn)
                return;//ak sa prepina, neda sa nic robit, ak chcem este prepnut na prvu zbran nedam si
            // During SwitchingOn only Idle is accepted, unless the request is forced.
            if (State == EWeaponState.SwitchingOn && pState != EWeaponState.Idle && !importantStateFromWeaponMustFinish)
                return;//ak sa prepne, tak len pockaj, kym sa zbran nezobrazi - hmpff (SO By was SwitchedOff)

            switch (pState)
            {
                case EWeaponState.Idle:
                    // Idle is refused while reloading, so an idle request cannot cut a reload
                    // short. EnableController goes through None first to get past this.
                    if (!canIdle)
                        return;
                    actualWeapon.OnIdleActions();
                    break;
                case EWeaponState.Reloading:
                    if (canReload)
                        ActualWeapon.StartReload();
                    else
                        return;
                    //realod zastavi aim
                    if (IsAiming)
                        SetAim(false);
                    break;
                case EWeaponState.Attacking:
                    // Attacking only records the state. The active weapon's Update reads State and
                    // performs the attacks.
                    if (!canAttack)
                        return;
                    break;
                case EWeaponState.SwitchingOff:
                    // SwitchingOff is not gated by the can* checks. Aim is cleared first so the
                    // weapon does not stay in aim pose.
                    if (IsAiming)
                        SetAim(false);
                    ActualWeapon.DoSwitchOff();
                    break;
                case EWeaponState.SwitchingOn:
                    ActualWeapon.DoSwitchOn();
                    break;
            }
            // State is updated only when no branch above returned early.
            State = pState;
        }

        /// <summary>
        /// Resetuje svetla - zapnutie ci vypnutie<see cref="CFPSWeaponController"/>.
        /// </summary>
        public void ResetLightsSettingsOfWeapons()
        {
            if (instantiatedGameWeapons != null && instantiatedGameWeapons.Count > 0)
            {
                foreach (CFPSWeaponBase fPSWeapon in instantiatedGameWeapons)
                {
                    // Only shooter weapons have light settings to refresh. Other weapon types are
                    // skipped.
                    if (fPSWeapon is CFPSWeaponShooter)
                    {
                        ((CFPSWeaponShooter)fPSWeapon).SettingsLightCheck();
                    }
                }
            }
        }
        /// <summary>
        /// Nastav prieciel.
        /// </summary>
        /// <param name="pState">P state.</param>
        public void SetAim(bool pState)
        {
            // Repeated requests for the current aim state do nothing.
            if (IsAiming == pState)
                return;

            if (canAim == true && pState == true)
            {
                // IsAiming takes the weapon's answer rather than the request. A weapon whose
                // SetAiming returns false, such as melee, never enters aim.
                IsAiming = ActualWeapon.SetAiming(true);
            }

            if (pState == false)
            {
                IsAiming = ActualWeapon.SetAiming(false);
            }
        }

        /// <summary>
        /// aim bude zmena pozicie a orientacie kamery pre diplay zbrane
        /// </summary>
        /// <param name="pEnableAim">If set to <c>true</c> p enable aim.</param>
        public void AimWithWeaponCamera(bool pEnableAim)
        {
            if (pEnableAim)
            {
                // Restarts the clip from its beginning (normalized time 0) on the default layer,
                // even if it is already playing.
                weaponCameraAnimator.Play("Aim", -1, 0.0f);
            }
            else
            {
                weaponCameraAnimator.Play("LeaveAim", -1, 0.0f);
            }
        }

        /// <summary>
        /// Prepne z jednej zbrane do druhej.
        /// </summary>
        /// <param name="pIndexTo">P index to.</param>
        public void SwitchToWeapon(int pIndexTo, System.Action pActionOnComplete)
        {
            // Forced, so the switch starts even while the controller is disabled or another state
            // is active.
            SetState(EWeaponState.SwitchingOff, true);
            this.Timer(() =>//musim timerom ukoncit aim inak sa aim po switche prepne
            {
                // The swap runs only if the game controller still exists when the 0.43 s timer
                // fires. Otherwise the weapons are not swapped and pActionOnComplete is not
                // called.
                if (!CSingleton<CGameController>.IsNull)
                {
                    actualWeapon.ActivateWeapon(false);
                    actualWeapon = instantiatedGameWeapons[pIndexTo];
                    actualWeaponIndex = pIndexTo;
                    actualWeapon.ActivateWeapon(true);
                    SetState(EWeaponState.SwitchingOn, true);
                    SetState(EWeaponState.Idle, true);
                    pActionOnComplete();
                }
            }, 0.43f, true);//toto medzi prepinanim je max asi 0.43 sekundy, neviem mozno sa da zistit nejako
        }
        /// <summary>
        /// odstranenie UI a vypnutie posuvania sa <see cref="CFPSWeaponController"/> class.
        /// </summary>
        /// <param name="pValue">If set to <c>true</c> p value.</param>
        public void EnableController(bool pValue, bool continueActualState, bool gameEnd, bool pWin, bool specialRound = false)
        {
            // With no weapons there is nothing to reset. Only a special round may change the
            // enabled flag.
            if (instantiatedGameWeapons.Count == 0)
            {
                if (specialRound)
                    enabledController = pValue;
                return;
            }
            if (!continueActualState)
            {
                // Going through None clears any state, Reloading included, so the following Idle
                // is accepted. For example, Reloading→None→Idle calls OnIdleActions. Both calls
                // are ignored if the controller is currently disabled.
                SetState(EWeaponState.None);
                SetState(EWeaponState.Idle);
            }
            else if (State == EWeaponState.Attacking)
            {
                // Keeping the current state still stops a running attack, because the weapon would
                // otherwise keep attacking.
                SetState(EWeaponState.Idle);
            }
            if (gameEnd)
            {
                actualWeapon.OnGameEnd(pWin);
            }
            // Assigned last so the state resets above run under the old enabled flag.
            enabledController = pValue;
        }

        public EWeaponId GetLastNonSpecialWeaponId()
        {
            if (lastNonSpecialWeaponConfig == null)
                return EWeaponId.None;
            return lastNonSpecialWeaponConfig.WeaponID;
        }

        /// <summary>
        /// Returns the four upgrade levels as "damage,ammo,spread,reload". For example, levels 2,
        /// 1, 0 and 3 give "2,1,0,3". Non-projectile configs return a fixed marker string, and a
        /// missing config returns "NoConfigFile".
        /// </summary>
        public string ShooterTypeWeaponUpgrades()
        {
            string weaponUpgrades = "";
            if (lastNonSpecialWeaponConfig != null)
            {
                if (lastNonSpecialWeaponConfig is CConfigPlayerWeaponProjectile)
                {
                    int lvlDamage = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetLevelOfDamage((lastNonSpecialWeaponConfig).WeaponID);
                    int lvlAmmo = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetLevelOfAmmo((lastNonSpecialWeaponConfig).WeaponID);
                    int lvlSpread = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetLevelOfSpread((lastNonSpecialWeaponConfig).WeaponID);
                    int lvlReload = CSingleton<CZombieKiller>.Instance.weaponDataManager.GetLevelOfReloading((lastNonSpecialWeaponConfig).WeaponID);
                    StringBuilder sb1 = new StringBuilder();
                    sb1.Append(lvlDamage);
                    sb1.Append(",");
                    sb1.Append(lvlAmmo);
                    sb1.Append(",");
                    sb1.Append(lvlSpread);
                    sb1.Append(",");
                    sb1.Append(lvlReload);
                    weaponUpgrades = sb1.ToString();
                }
                else
                {
                    weaponUpgrades = "WeaponIsMelee/Tools";
                }
            }
            else
            {
                weaponUpgrades = "NoConfigFile";
            }
            return weaponUpgrades;
        }
        #endregion
        #region PRIVATE METHODS
        private void InstantiateAllWeapons()
        {
            EWeaponId[] weaponsForGameMode = CSingleton<CZombieKiller>.Instance.selectedWeaponsForGame;
            CConfigPlayerWeaponBase configPlayerWeapon = null;
            //multi - posielas ich podla idecok, takze ak pouzijes IF, budu chyby vazne
            if (CScriptableSingleton<CConfigDebug>.Instance.defaultWeapon != EWeaponId.None)
            {
                configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[CScriptableSingleton<CConfigDebug>.Instance.defaultWeapon];
                InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, CScriptableSingleton<CConfigDebug>.Instance.defaultWeapon);
            }
            else
            {
                CLevelInfo levelInfo = CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel());
                // A bonus level with a set weapon creates only that weapon. A bonus level with
                // None falls back to the full selection.
                if (levelInfo.levelType == ELevelType.Bonus)
                {
                    EWeaponId wI = levelInfo.weaponId;
                    configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[wI];
                    if (wI != EWeaponId.None)
                    {
                        // Overrides melee damage only when the level gives one (not -1). The write
                        // goes into the config object held in the dictionary, so later lookups of
                        // that id see the new damage.
                        if (configPlayerWeapon.GetType() == typeof(CConfigPlayerWeaponMelee) && levelInfo.weaponDamage != -1)
                        {
                            ((CConfigPlayerWeaponMelee)configPlayerWeapon).damage = levelInfo.weaponDamage;
                        }
                        InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, wI);
                    }
                    else
                    {
                        for (int i = 0; i < weaponsForGameMode.Length; i++)
                        { 
                            configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[weaponsForGameMode[i]];
                            InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, weaponsForGameMode[i]);
                        }
                    }
                }
                else if (CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
                {
                    configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[EWeaponId.TutorialGun];
                    InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, EWeaponId.TutorialGun);
                }
                else
                {
                    for (int i = 0; i < weaponsForGameMode.Length; i++)
                    {
                        configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[weaponsForGameMode[i]];
                        InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, weaponsForGameMode[i]);
                    }
                }
            }
            // Captured before the loop below reuses configPlayerWeapon, so special items never
            // become the last non-special config.
            lastNonSpecialWeaponConfig = configPlayerWeapon;
            EWeaponId[] specialWeaponsArray = CSingleton<CZombieKiller>.Instance.specialWeaponAndShopItems;
            for (int i = 0; i < specialWeaponsArray.Length; i++)
            {
                configPlayerWeapon = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[specialWeaponsArray[i]];
                InstantiateWeapon(configPlayerWeapon.prefabToWeapon, configPlayerWeapon, specialWeaponsArray[i]);
            }
        }
        private void InstantiateWeapon(GameObject pPrefab, CConfigPlayerWeaponBase pConfigWeapon, EWeaponId pWeaponId)
        {
            // With the test-enemy debug flag no weapon is created, which leaves the list empty and
            // disables the controller in InitWeaponController.
            if (CScriptableSingleton<CConfigDebug>.Instance.testEnemy)
                return;

            GameObject weaponToWear = Instantiate(pPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            // After parenting, the rotation and position are reset locally so each weapon sits at
            // the controller's origin regardless of where it was spawned.
            weaponToWear.transform.SetParent(transform);
            weaponToWear.transform.localEulerAngles = new Vector3(0, 0, 0);
            instantiatedGameWeapons.Add(weaponToWear.GetComponent<CFPSWeaponBase>());
            if (pWeaponId == EWeaponId.SniperSwissZFKar)
            {
                // Count - 1 is the position of the weapon just added.
                sniperWeaponIndex = instantiatedGameWeapons.Count - 1;
            }
            if (pWeaponId == EWeaponId.Grenade)
            {
                grenadeWeaponIndex = instantiatedGameWeapons.Count - 1;
            }
            if (pWeaponId == EWeaponId.FirstAidKit)
            {
                firstAidKitIndex = instantiatedGameWeapons.Count - 1;
            }
            // The config is applied while the object is still active, before it is hidden below.
            weaponToWear.GetComponent<CFPSWeaponBase>().InitWeaponConfig(pConfigWeapon);
            weaponToWear.transform.localPosition = CVector3.zero;
            // All weapons start hidden. ActiveFirstGun then shows only the first.
            weaponToWear.SetActive(false);
        }
        private void ActiveFirstGun()
        {
            // The caller has already checked that the list is non-empty.
            if (instantiatedGameWeapons[0] != null)
            {
                instantiatedGameWeapons[0].ActivateWeapon(true);
                instantiatedGameWeapons[0].CheckHudForWeaponType();
            }
        }
        #endregion
        /// <summary>
        /// Serializable so its fields can be edited in the inspector when used as a field.
        /// </summary>
        [System.Serializable]
        public class CFireShake
        {
            public float duration;
            public float speedModificator;
        }
    }
}
