/*
 * Abstract base for first-person weapons. Subclasses implement config loading, activation,
 * switching, reloading, aiming and crosshair setup, and share state fields for crosshair spread,
 * attack timing and initialization.
 */
using UnityEngine;

using SolvoTix;
using SolvoTix.Mobile;


namespace ZombieKiller {
  public abstract class CFPSWeaponBase : MonoBehaviour {

    protected float actualCrosshairSpread;
    protected float crosshairSpread;

    protected bool weaponIsShopItem;

    protected bool progressiveDamage;

    protected Animator animator;


    protected float nextAttack;

    protected bool weaponInitialized;

    protected bool weaponSwitchedOn;

    public abstract void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig);

    public abstract void ActivateWeapon(bool pActivated);

    public abstract void OnGameEnd(bool playerSurvived);

    public abstract void OnIdleActions();

    /// <summary>
    /// Caches the Animator from the same GameObject; animator stays null if none is attached.
    /// </summary>
    private void Awake() {
      this.animator = this.GetComponent<Animator>();
    }

    /// <summary>
    /// Looked up through the game controller on every access instead of being cached.
    /// </summary>
    protected CFPSWeaponController WeaponController {
      get {
        return CSingleton<CGameController>.Instance.playerController.weaponController;
      }
    }

    public abstract bool CanReload();

    public abstract void StartReload();

    public abstract void DoSwitchOff();

    public abstract void DoSwitchOn();

    public abstract void CheckHudForWeaponType();

    public abstract bool SetAiming(bool pState);

    protected abstract void SetInitialCrosshair();

  }
}
