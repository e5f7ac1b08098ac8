/*
 * Central player component. It holds references to the weapon, camera, HUD effects and
 * post-processing, tracks health in obscured integers, and handles hits, healing, death
 * presentation and scripted camera moves. RecieveHit lowers health unless immortality or the first
 * church tutorial applies, updates the HUD, pain overlay and camera shake, and on the first drop
 * to zero or below runs the death sequence once. LookAt, ScreenFade and SetBlackScreenAlpha drive
 * LeanTween animations, and LookAt returns its duration so callers can wait. Update samples
 * horizontal turning for gameplay analytics every tenth frame.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.PostProcessing;
using UnityStandardAssets.ImageEffects;

using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;

namespace ZombieKiller {
  public class CPlayerController : CExtendedMonoBehaviour {

    #region INSPECTOR

    [SerializeField, Tooltip("Povinne.")]
    public CFPSWeaponController weaponController;

    [SerializeField, Tooltip("Povinné. Drncání kamery při útoku.")]
    public CCameraShaker cameraShaker;

    [SerializeField, Tooltip("Povinné. Bod před kamerou.")]
    public Transform cameraForward;

    [SerializeField, Tooltip("Povinné. Ovládání kamery.")]
    private CFPSTouchController touchController;

    [SerializeField, Tooltip("Nastavení kvality grafiky. Color Correction Curves.")]
    private ColorCorrectionCurves colorCorection;

    [SerializeField, Tooltip("Nastavení kvality grafiky. Vignette.")]
    private VignetteAndChromaticAberration vignette;

    [SerializeField, Tooltip("Nastavení kvality grafiky. Bloom Optimized.")]
    private BloomOptimized bloom;

    [SerializeField, Tooltip("Head objekt")]
    public Transform head;

    [SerializeField, Tooltip("Pod objektem FirstPersonCharacter. Na ztmavení pohledu hráče.")]
    public GameObject screenFade;

    [SerializeField, Tooltip("Head animator")]
    private Animator headAnimator;

    [SerializeField, Tooltip("Pro ztmavení obrazovky při smrti.")]
    private RectTransform blackScreen;

    /* CAMERA SHAKING */
    [SerializeField]
    private float shakeDuration;
    [SerializeField]
    private float shakeSpeed;
    [SerializeField]
    private float shakeMagnitude;

    [SerializeField]
    private CPainHUD painHud;

    #endregion

    #region PRIVATE AREA

    /// <summary>
    /// Guards the death sequence so hits arriving after health reaches zero do not replay it.
    /// </summary>
    private bool deathAnimationPlayed;

    /// <summary>
    /// Local euler rotation at the last analytics sample, compared in TrackPlayerLRRotation.
    /// </summary>
    private Vector3 lastRotation;

    #endregion


    /**** Analytics Variables *****/
    public CGAAnalyzeGameplay gameplayAnalyzer;


    #region HEALTH

    /// <summary>
    /// Anti-cheat integer type that converts implicitly to and from int, so the arithmetic below
    /// reads like plain ints.
    /// </summary>
    public ObscuredInt maxHealth = 100;

    /// <summary>
    /// The raw health value is passed to SetHealthByPercent, so it works as a percentage while
    /// maxHealth is 100.
    /// </summary>
    public ObscuredInt health = 100;
    #endregion

    [SerializeField, Tooltip("First person camera reference.")]
    private Camera fpsCamera;

    /// <summary>
    /// Referencia na transform casti kamery ktera zajistuje rotaci
    /// (v player scene toto reprezentuje objekt FirstPersonCharacter)
    /// </summary>
    public Transform firstPersonCharacter;

    /******************** THROWABLE WEAPON AIMING ********************/

    [SerializeField, Header("Throwable Aim")]
    public LineRenderer lineRenderer;
    public GameObject throwableAimSphere;

    /// <summary>
    /// Extra degrees added to the vertical angle computed in LookAt.
    /// </summary>
    private float lookUpOffset;

    #region UNITY

    /// <summary>
    /// Seeds lastRotation so the first analytics sample measures from the starting orientation.
    /// CGAAnalyzeGameplay must be on the same GameObject.
    /// </summary>
    private void Awake() {
      this.lastRotation = this.gameObject.transform.rotation.eulerAngles;
      this.gameplayAnalyzer = this.GetComponent<CGAAnalyzeGameplay>();
    }

    private void Update() {
      this.TrackPlayerLRRotation();
    }

    #endregion

    // nastaveni FOV player kamery
    public void SetFpsCameraFOV(float pValue) {
      this.fpsCamera.fieldOfView = pValue;
    }

    // korekce pozice hrace
    public void SetCameraPositionCorection(Vector3 pPosition) {
      // Adds the offset to the current position instead of replacing it.
      gameObject.transform.position += pPosition;
    }

    /// <summary>
    /// Health may go below zero, and IsAlive treats zero or less as dead. damageFactor scales
    /// damage so that 100 points is 1.0 (25 gives 0.25). The pain overlay and shake apply even when
    /// immortality or the tutorial leaves health unchanged.
    /// </summary>
    public void RecieveHit(int pDamage, Transform pSource) {
      if (!CScriptableSingleton<CConfigDebug>.Instance.immortality && CSingleton<CZombieKiller>.Instance.gameModeType != EGameModeType.FirstChurchTutorial) {
        this.health -= pDamage;
      }

      if (!CScriptableSingleton<CConfigDebug>.Instance.testEnemy) {
        CSingleton<CGameController>.Instance.hud.SetHealthByPercent(this.health);
      }

      float damageFactor = (float)pDamage / 100;

      this.painHud.HudDamageApply(pSource, damageFactor);
      this.cameraShaker.Shake(this.shakeDuration, this.shakeSpeed, this.shakeMagnitude);

      // The death animation, root-motion switch-off and player deactivation happen before the game
      // controller's EndGame is called. The flag is set at the end of the same call.
      if (!this.deathAnimationPlayed && !this.IsAlive()) {
        this.gameplayAnalyzer.PlayerDied();
        this.PlayDeadAnimation(pSource);
        this.headAnimator.applyRootMotion = false;
        this.DeactivatePlayer();
        CSingleton<CGameController>.Instance.EndGame(false, 2);
        this.deathAnimationPlayed = true;
      }
    }

    /// <summary>
    /// Quality 0 disables all three effects. Quality 1 keeps color correction and vignette without
    /// bloom. Quality 2, or any other value, enables all three.
    /// </summary>
    public void ApplyQualitySettings() {
      switch (CSingleton<CZombieKiller>.Instance.settings.Quality) {
        case 0:
        this.colorCorection.enabled = false;
        this.bloom.enabled = false;
        this.vignette.enabled = false;
        break;
        case 1:
        this.colorCorection.enabled = true;
        this.bloom.enabled = false;
        this.vignette.enabled = true;
        break;
        case 2:
        this.colorCorection.enabled = true;
        this.bloom.enabled = true;
        this.vignette.enabled = true;
        break;
        default:
        this.colorCorection.enabled = true;
        this.bloom.enabled = true;
        this.vignette.enabled = true;
        break;
      }
    }

    /// <summary>
    /// Shows or hides the aiming line and aim sphere together.
    /// </summary>
    public void ActivateThrowableWeaponAim(bool pActivate) {
      this.lineRenderer.gameObject.SetActive(pActivate);
      this.throwableAimSphere.SetActive(pActivate);
    }

    public Transform GetFirstPersonCharacterTransform() {
      return this.firstPersonCharacter;
    }

    /// <summary>
    /// Povoleni touch controlleru
    /// </summary>
    public void EnableTouchController(bool pValue) {
      this.touchController.enabled = pValue;
    }

    public bool IsAlive() {
      return this.health > 0;
    }

    public void HealPlayerBy(int pValue) {
      // Healing is capped at maxHealth, so 90 health healed by 25 ends at 100. At full health
      // nothing changes and the HUD is not updated.
      if (this.health < this.maxHealth) {
        if (this.health + pValue > this.maxHealth) {
          this.health = this.maxHealth;
        } else {
          this.health += pValue;
        }

        CSingleton<CGameController>.Instance.hud.SetHealthByPercent(this.health);
      }
    }

    public bool CanHealPlayer() {
      // Besides returning the answer, it shows the Tooltip.FullHealth tooltip when health is full,
      // so call it only when that feedback is wanted.
      if (this.health < this.maxHealth) {
        return true;
      } else {
        CSingleton<CGameController>.Instance.hud.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.FullHealth"), 2);
        return false;
      }
    }

    /// <summary>
    /// Nastaví černou obrazovku přes celý canvas.
    /// </summary>
    /// <param name="pValue">Alfa channel (0 - průhledná, 1 - neprůhledná).</param>
    /// <param name="pTime">Doba animace.</param>
    public void SetBlackScreenAlpha(float pValue, float pTime, System.Action onCompleteAction = null) {
      // Passing true makes LeanTween fire the cancelled tween's completion callback, so a previous
      // caller's onCompleteAction still runs before the new fade starts.
      LeanTween.cancel(blackScreen.gameObject, true);
      LeanTween.alpha(blackScreen, pValue, pTime).setOnComplete(onCompleteAction);
    }

    /// <summary>
    /// Nastaví orientaci hráče do pozice. Předpokládá se, že orientace hráče a kamery je lehce odlišná.
    /// </summary>
    /// <param name="pTarget">Cíl, kterým se hráč a kamera otáčí.</param>
    /// <param name="pMaxTime">Maximální čas na otočení hráče a kamery při vykonávání animace.</param>
    /// <returns>Čas, v jakém bude hráč a kamera otočena.</returns>
    public float LookAt(Vector3 pTarget, float pMaxTime) {
      #region HORIZONTAL ROTATION

      // Yaw is the angle between the flat direction to the target and world +Z, negated when the
      // target lies at negative x relative to the player. A target due east gives 90 and one due
      // west gives -90.
      var t2D = new Vector2(pTarget.x, pTarget.z);
      var position = new Vector2(this.transform.position.x, this.transform.position.z);

      var horizontalDir = t2D - position;
      float angleY = Vector2.Angle(horizontalDir, new Vector2(0, 1));

      if (horizontalDir.x < 0) {
        angleY *= -1;
      }

      #endregion

      #region VERTICAL ROTATION

      // Pitch is measured from the camera shaker's object, and that object is what LookAt tilts.
      var cameraTransform = this.cameraShaker.gameObject.transform;

      Vector3 dir3D = pTarget - cameraTransform.position;

      var camPos = cameraTransform.position;
      var t3D = new Vector3(pTarget.x, 0, pTarget.z);

      var camPos2D = new Vector3(camPos.x, 0, camPos.z);

      // Vypočítá úhel a přizpůsobí velikost směru otočení hráče
      var angleX = Vector3.Angle(t3D - camPos2D, dir3D) + this.lookUpOffset;
      // Vector3.Angle is unsigned, so the sign comes from whether the target is below the camera.
      // rotateX later receives -angleX because positive x rotation in Unity tilts the view down.
      if (dir3D.y < 0) {
        angleX *= -1;
      }

      #endregion

      #region TURN TIME CALCULATION

      // Differences wrap around 360. Current yaw 350 against target -10 differs by 0; against
      // target 10 it differs by 20.
      var angleYDif = Mathf.Abs(this.transform.rotation.eulerAngles.y - angleY);
      angleYDif = Mathf.Min(angleYDif, Mathf.Abs(360 - angleYDif));

      // Euler x near 360 means the camera looks up, and the same wrap-around handles it against
      // the signed target pitch.
      var angleXDif = Mathf.Abs(cameraTransform.rotation.eulerAngles.x - angleX);
      angleXDif = Mathf.Min(angleXDif, Mathf.Abs(360 - angleXDif));

      // Turning runs at 100 degrees per second of combined yaw and pitch, capped at pMaxTime. For
      // example, 60 + 20 degrees gives 0.8 s.
      float turnTime = (angleYDif + angleXDif) / 100;
      turnTime = Mathf.Min(turnTime, pMaxTime);

      if (turnTime < 0) {
        Debug.LogError("incorrect turn time calculation!");
        turnTime = pMaxTime;
      }
      #endregion

      // Both tweens run in parallel for the returned duration, so callers can wait that long for
      // the player to face the target.
      LeanTween.rotateY(this.gameObject, angleY, turnTime);
      LeanTween.rotateX(cameraTransform.gameObject, -angleX, turnTime);

      return turnTime;
    }

    /// <summary>
    /// Ztmavení screenu
    /// </summary>
    /// <param name="'pFadeIn'">Odstraní ztmavení, pokud 'pFadeIn' je true, jinak ho vloží.</param>
    /// <param name="'pTime'">Doba animace ztmavení.</param>
    public void ScreenFade(bool pFadeIn, float pTime) {
      // pFadeIn true fades the overlay from opaque to clear, false from clear to opaque. The tween
      // always starts from the endpoint, not from the current alpha.
      int from = (pFadeIn ? 1 : 0);
      int to = (pFadeIn ? 0 : 1);

      if (screenFade == null) {
        Debug.LogWarning("FAIL");
        return;
      }

      var r = screenFade.GetComponent<Renderer>();
      // Skips the tween when the material alpha is already within 0.1 of the target, so repeated
      // calls do not restart a finished fade.
      if (System.Math.Abs(r.material.color.a - to) < 0.1f) {
        return;
      }

      // Cancelling first lets a new fade take over a running one. The update callback writes each
      // tweened value into the renderer's material alpha.
      LeanTween.cancel(screenFade);
      LeanTween.value(
        screenFade, from, to, pTime
      ).setOnUpdate(
        (float val) => {
          var color = r.material.color;
          r.material.color = new Color(color.r, color.g, color.b, val);
        }
      );
    }

    /// <summary>
    /// Funkce vrací bod před hráčem ve vzdálenosti 'pDistance'.
    /// </summary>
    /// <param name="pDistance">Vzdálenost bodu od hráče.</param>
    /// <returns>Spočítaný bod.</returns>
    public Vector3 GetPositionInfrontOfPlayer(float pDistance) {
      // pDistance multiplies the offset from the player to the cameraForward point. With that
      // point 2 units ahead, 3 gives a point 6 units ahead.
      var pos = this.transform.position + (this.cameraForward.position - this.transform.position) * pDistance;
      return pos;
    }

    /* ****************
     * PRIVATE METHODS
     * ****************/

    /// <summary>
    /// Zjištuje o kolik je se hráč otočil do stran
    /// </summary>
    private void TrackPlayerLRRotation() {
      // Samples every tenth frame. Yaw changes of 180 degrees or more are skipped so that crossing
      // the 0/360 boundary does not count as a near-full turn: 355 to 5 is ignored, while 10 to 40
      // adds 30.
      if (Time.frameCount % 10 == 0) {
        Vector3 curRot = this.gameObject.transform.localRotation.eulerAngles;

        if (Mathf.Abs(Mathf.Abs(this.lastRotation.y) - Mathf.Abs(curRot.y)) < 180) {
          this.gameplayAnalyzer.LookAroundLeftRight += Mathf.Abs(Mathf.Abs(this.lastRotation.y) - Mathf.Abs(curRot.y));
        }

        this.lastRotation = this.gameObject.transform.localRotation.eulerAngles;
      }
    }

    /* ********
     * VISUAL
     * ********/

    private void PlayDeadAnimation(Transform pSource) {
      this.blackScreen.gameObject.SetActive(true);
      // Random.Range with int arguments excludes the maximum, so deadType is 1, 2 or 3.
      int type = Random.Range(1, 4);
      this.headAnimator.SetInteger("deadType", type);

      this.BleedOut(pSource);

      var blackScreenApha = 0.8f;
      // After blood spawns, the black overlay fades to 0.8 alpha with a time argument of 2.
      this.SetBlackScreenAlpha(blackScreenApha, 2);
    }

    /// <summary>
    /// Excrete blood from the wounds on the player's body and spew onto him.
    /// </summary>
    private void BleedOut(Transform pSource) {
      // Takes one stream effect and ten fly effects from the blood pool. Each follows the head
      // through AttachToHead and is returned to the pool after bloodDuration.
      int bloodDuration = 2;

      for (int i = 0; i < 1; ++i) {
        var blood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(CBloodPoolId.StreamBlood, true).gameObject;
        this.StartCoroutine(this.AttachToHead(blood, bloodDuration));
        blood.transform.rotation = Quaternion.Euler(Vector3.forward);

        SolvoTix.CSingleton<ZombieKiller.CZombieKiller>.Instance.poolManager.
          ReturnToPoolInTime(SolvoTix.CSingleton<ZombieKiller.CZombieKiller>.Instance.poolManager.Blood, blood, bloodDuration);

        blood.SetActive(true);
      }

      for (int i = 0; i < 10; ++i) {
        var blood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(CBloodPoolId.FlyBlood, true).gameObject;
        this.StartCoroutine(this.AttachToHead(blood, bloodDuration));
        blood.transform.rotation = Random.rotation;

        SolvoTix.CSingleton<ZombieKiller.CZombieKiller>.Instance.poolManager.
          ReturnToPoolInTime(SolvoTix.CSingleton<ZombieKiller.CZombieKiller>.Instance.poolManager.Blood, blood, bloodDuration);

        blood.SetActive(true);
      }
    }

    /// <summary>
    /// Moves the object to the head every 0.1 s of scaled time until pTime elapses. Time is counted
    /// in ticks rather than measured, so pTime 2 gives about 20 updates.
    /// </summary>
    private IEnumerator AttachToHead(GameObject pGo, float pTime) {
      float time = 0;

      while (time < pTime) {
        pGo.transform.position = this.head.position;

        var freq = 0.1f;
        time += freq;

        yield return new WaitForSeconds(freq);
      }
    }

    #region CLEANUP

    /// <summary>
    /// Stops shakes and disables weapon and touch control. RecieveHit calls it during death, before
    /// EndGame.
    /// </summary>
    public void DeactivatePlayer() {
      this.cameraShaker.StopAllShakes();
      this.weaponController.enabled = false;
      this.touchController.enabled = false;
    }
    #endregion
  }
}
