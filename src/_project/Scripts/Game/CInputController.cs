/*
 * Routes player input to game systems through the game controller singleton. Update sends Escape
 * to the menu manager and maps the mouse wheel to the sniper zoom slider in 0.1 steps. The public
 * button_ methods, wired to UI buttons, set the weapon controller's state to attacking, idle or
 * reloading.
 */
using System;

using UnityEngine;
using SolvoTix;
using SolvoTix.Mobile;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace ZombieKiller {
  public class CInputController : MonoBehaviour {

    public Button buttonShoot;

    private void Update() {
      if(Input.GetKeyDown(KeyCode.Escape)) {
        CSingleton<CGameController>.Instance.menuManager.OnSetKeyEscape();
      }

      // Scrolling toward the user (negative axis) raises the slider by 0.1 and scrolling away
      // lowers it. Both checks run every frame, but only one can match.
      if(Input.GetAxis("Mouse ScrollWheel") < 0f) {
        CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ChangeSliderValue(0.1f); // forward

      }
      if(Input.GetAxis("Mouse ScrollWheel") > 0f) {
        CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ChangeSliderValue(-0.1f); // back

      }
    }

    #region BUTTONS

    public void button_Reload() {
      this.Reload();
    }

    public void button_SetStateFiringStart() {
      this.ShootingStart();
    }

    public void button_SetStateFiringStop() {
      this.ShootingStop();
    }

    #endregion

    #region PRIVATE AREA

    private void DynamicStandaloneQuickBarCheck() {
      int buttonsNum = CSingleton<CGameController>.Instance.hud.gameQuickBar.GetNumberOfButtons();

      if(buttonsNum > 9) {
        buttonsNum = 9;
      }

      for(int i = 0; i < buttonsNum; i++) {
        KeyCode keycode = (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + (i+1));
        if(Input.GetKeyDown(keycode)) {
          CSingleton<CGameController>.Instance.hud.gameQuickBar.GetActionForButtonId(i).Invoke();
        }
      }
    }

    #endregion

    #region Shooting

    /// <summary>
    /// Does nothing while the weapon controller is disabled. Otherwise it notifies the control
    /// tutorial, starts attacking, and sends a first-shot analytics event, using the tutorial
    /// variant in the first church tutorial mode.
    /// </summary>
    private void ShootingStart() {
      if(CSingleton<CGameController>.Instance.playerController.weaponController.EnabledController) {
        CSingleton<CGameController>.Instance.gameControlTutorial.PlayerShot();
        CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Attacking, false);
        if(CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial) {
          CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendFirstClickToShootButtonFirstPass();

        } else {
          CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendTutorialFirstClickToShootFirstPass();
        }

      }
    }

    /// <summary>
    /// Unlike starting, stopping is not gated on EnabledController, so releasing the button
    /// requests Idle even while the controller is disabled.
    /// </summary>
    private void ShootingStop() {
      CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle, false);
    }

    #endregion


    private void Reload() {
      CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Reloading, false);
    }
  }
}
