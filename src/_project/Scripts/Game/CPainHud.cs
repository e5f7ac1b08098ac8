/*
 * Pain HUD variant that checks all its references on Awake and gives the base class the
 * inspector-assigned camera transform through GetCameraTransform.
 */
using UnityEngine;

namespace ZombieKiller {
  public class CPainHUD : SolvoTix.CPainHudBase {


    [SerializeField,
    Tooltip("Reference na kameru hrace")]
    private Transform cameraTransform;

    private void Awake () {
      base.Awake();
      SolvoTix.CAssert.AutoCheck<CPainHUD>(this, SolvoTix.EObjectsToCheck.All, SolvoTix.EPublicFieldsSettings.All);
    }

    /******************** INHERITED METHODS ********************/

    protected override Transform GetCameraTransform() {
      return this.cameraTransform;
    }
  }

}
