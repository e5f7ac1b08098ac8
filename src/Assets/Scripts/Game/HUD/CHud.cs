/*
 * Central HUD component: it holds references to the HUD controllers and widgets and offers setters
 * for health, ammo, wave, time, loading text and black screens. At Awake it records the designed
 * positions and scales of the control buttons, the ammo block, the quick bar holder, the sniper
 * slider and the tutorial texts. RefreshGameControlOrientation later rebuilds the left or mirrored
 * right layout from those values and then asks the quick bar to re-orient its buttons.
 * SetHudComponentsVisible shows or fades the listed components and then chooses, by level type and
 * game mode, which of the tutorial aim zone, quick bar and sniper slider are shown. A list of HUD
 * effects records which effects are currently attached.
 */
namespace ZombieKiller
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using SolvoTix;

    public class CHud : CExtendedMonoBehaviour
    {
        [Tooltip("Povinne.")]
        [SerializeField, Header("Controllers")]
        public CEvaluationController evaluationController;
        [Tooltip("Povinne.")]
        [SerializeField]
        public CEvaluationBonusController evaluationBonusController;
        [Tooltip("Reference na HUD-tooltip. Povinne.")]
        [SerializeField]
        public CTooltipController tooltipController;
        [SerializeField, Header("Loading")]
        [Tooltip("Reference na loading screen. Povinne.")]
        private GameObject curtianLoading;
        [SerializeField, Tooltip("Reference na loading text procenta. Povinne.")]
        private UnityEngine.UI.Text loadingTextPercent;
        [SerializeField, Header("Game Level Messages")]
        [Tooltip("Povinne.")]
        public CInGameMessage inGameMessage;
        [Tooltip("Reference na uvitani v levelu. Povinne.")]
        public CLevelWelcome levelWelcome;
        [Tooltip("Reference na level completed. Povinne.")]
        public CLevelCompleted levelCompleted;
        [SerializeField, Header("UI Elements")]
        [Tooltip("Povinne.")]
        public CCrosshairControllerZK crosshair;
        [Tooltip("Povinné. Healthbar hráče.")]
        [SerializeField]
        private CProgressBar healthBar;
        [SerializeField, Tooltip("Povinne.")]
        private UnityEngine.UI.Text ammoText;
        [SerializeField, Tooltip("Povinne.")]
        private UnityEngine.UI.Text waveText;
        [SerializeField, Tooltip("Povinne.")]
        private UnityEngine.UI.Text timeText;
        [Tooltip("Refererence to button pause")]
        [SerializeField]
        private UnityEngine.UI.Button pauseButton;
        [Tooltip("Reference na reload pulse ked dojdu naboje. Povinne. ")]
        public CScaleAnimationComponent reloadPulse;
        [Tooltip("Refference to Game QuickBar script. Povinne. ")]
        public CGameQuickBar gameQuickBar;
        [Tooltip("Refference to Sniper mode slider controller script. Povinne. ")]
        public CSniperModeSlider sniperModeSliderController;
        [Tooltip("Refference to enemy indicator. Povinne. ")]
        public CEnemyIndicatorManager enemyIndicatorManager;
        [SerializeField, Header("Black Screens")]
        [Tooltip("Reference black screen for ads")]
        private UnityEngine.UI.Image blackScreenAds;
        [SerializeField]
        [Tooltip("Reference black screen in tutorial custscene")]
        private GameObject blackScreenTutorialCutscene;
        [Tooltip("Reference to rect transform of reload button")]
        [SerializeField, Header("Controls RectTransforms")]
        private RectTransform rectReloadButton;
        [SerializeField]
        [Tooltip("Reference to rect transform of shot button")]
        private RectTransform rectShotButton;
        [SerializeField]
        [Tooltip("Reference to rect transform of ammo block")]
        private RectTransform rectAmmoBlock;
        [SerializeField]
        [Tooltip("Reference to rect quick bar holder")]
        private RectTransform rectQuickBarHolder;
        [Tooltip("Reference to rect sniper slider")]
        [SerializeField]
        private RectTransform rectSniperSlider;
        /// <summary>
        /// Values captured once in CacheGameControlHud; orientation changes always start from them,
        /// so switching sides repeatedly never piles up negations.
        /// </summary>
        private Vector2 cachedReloadPosition;
        private Vector2 cachedShotPosition;
        private Vector2 cachedAmmoBlockPosition;
        private Vector2 cachedQuickBarHolderPosition;
        private Vector2 cachedSniperSliderPosition;
        private Vector2 cachedAimLocalScale;
        private Vector2 cachedShotButtonScale;
        private Vector2 cachedReloadButtonScale;
        private Vector2 cachedQuickBarHolderScale;
        [SerializeField, Header("Tutorial Controls RectTransforms"), Space(10)]
        [Tooltip("Reference to rect transform of tutorial reload text")]
        private RectTransform rectTutorialReloadText;
        [SerializeField]
        [Tooltip("Reference to rect transform of tutorial shot text")]
        private RectTransform rectTutorialShotText;
        [SerializeField]
        [Tooltip("Reference to rect transform of tutorial aim zone text")]
        private RectTransform rectTutorialAimZoneText;
        [SerializeField]
        [Tooltip("Reference to rect transform of aim zone")]
        private RectTransform rectTutorialAimZone;
        private Vector2 cachedShotTutorialTextScale;
        private Vector2 cachedReloadTutorialTextScale;
        private Vector2 cacheAimZoneTutorialTextScale;
        [SerializeField]
        [Tooltip("Viditelné komponenty HUD. Tlacítka, health bar, crosshaitr,...")]
        private List<GameObject> hudComponents = new List<GameObject>();
        /// <summary>
        /// Used as a set: AttachToHud adds an effect only if it is absent, and None is never
        /// stored.
        /// </summary>
        private List<EHudEffect> hudEffects = new List<EHudEffect>();

        private void Awake()
        {
            // Caching must run before any orientation change, because
            // RefreshGameControlOrientation reads only these values.
            this.CacheGameControlHud();
        }

        public void EnableAdsBlackScreen(bool pEnabled)
        {
            if (pEnabled == true)
            {
                // Making the parent the last sibling draws it above the other UI under the same
                // parent before the black screen appears.
                blackScreenAds.transform.parent.SetAsLastSibling();
            }
            blackScreenAds.gameObject.SetActive(pEnabled);
        }

        public void EnableTutCutsceneBlackScreen(bool pEnabled)
        {
            blackScreenTutorialCutscene.SetActive(pEnabled);
        }

        public void SetHudComponentsVisible(bool pValue, float pFadeTime = 0)
        {
            foreach (GameObject hc in this.hudComponents)
            {
                // Fade times below 0.1 s, negative ones included, count as instant: the alpha is
                // set to 0 or 1 at once and the object toggled directly.
                if (Math.Abs(pFadeTime) < 0.1f)
                {
                    if (hc.GetComponent<UnityEngine.UI.Image>() != null)
                    {
                        Color c = hc.GetComponent<UnityEngine.UI.Image>().color;
                        hc.GetComponent<UnityEngine.UI.Image>().color = new Color(c.r, c.g, c.b, pValue ? 1 : 0);
                    }
                    hc.SetActive(pValue);
                }
                else
                {
                    // With a fade, each component's active state changes only in the tween's
                    // completion callback, after its alpha reaches the target.
                    LeanTween.alpha(hc.GetComponent<RectTransform>(), pValue ? 1 : 0, pFadeTime).setOnComplete(() => hc.SetActive(pValue));
                }
            }
            // Runs on every call, for both show and hide.
            enemyIndicatorManager.Init();
            // The extra 0.02 s makes the mode-specific fades run slightly longer than the
            // component fades.
            CheckHudForGameTypeOrMode(pValue, pFadeTime + .02f);
        }

        public void SetHealthByPercent(int pPercent)
        {
            // Out-of-range values are clamped before the bar is updated: 130 becomes 100, -5
            // becomes 0.
            pPercent = Mathf.Clamp(pPercent, 0, 100);
            this.healthBar.UpdateProgressBar(pPercent);
        }

        public void SetAmmo(int pActual)
        {
            this.ammoText.text = pActual.ToString();
        }

        public void SetAmmoWithMax(int pActual, int pMaxCapacity)
        {
            // Current ammo is clamped to the capacity, so (35, 30) shows "30 / 30" and (-2, 30)
            // shows "0 / 30".
            pActual = Mathf.Clamp(pActual, 0, pMaxCapacity);
            this.ammoText.text = pActual + " / " + pMaxCapacity;
        }

        public void SetWave(int pActual, int pMaxWave)
        {
            // Same clamping as ammo but with no spaces: (12, 10) shows "10/10".
            pActual = Mathf.Clamp(pActual, 0, pMaxWave);
            this.waveText.text = pActual + "/" + pMaxWave;
        }

        public void SetTime(string pTimeText)
        {
            this.timeText.text = pTimeText;
        }

        public void SetCurtainActive(bool pValue)
        {
            this.curtianLoading.SetActive(pValue);
        }

        public void SetLoadingText(string pLoadingText)
        {
            this.loadingTextPercent.text = pLoadingText;
        }

        public void PulseReload(int pActual)
        {
            // A pulse starts only at zero ammo while the counter is 0; the counter is set to 2
            // before StartPulse is called.
            if (pActual == 0 && this.reloadPulse.counter == 0)
            {
                this.reloadPulse.counter = 2;
                this.reloadPulse.StartPulse();
            }
        }

        public void RefreshGameControlOrientation()
        {
            // Layout values are taken from the Awake cache, which matches the Left arrangement:
            // Left restores them as they are, and Right swaps the anchor corners and negates x.
            switch (CSingleton<CZombieKiller>.Instance.settings.ControlOrientation)
            {
                case CGameSettings.EControlOrientation.Left:
                    SetAnchors(rectShotButton, cachedShotPosition, new Vector2(0, 0), new Vector2(0, 0), false, false);
                    SetAnchors(rectReloadButton, cachedReloadPosition, new Vector2(0, 0), new Vector2(0, 0), false, false);
                    SetAnchors(rectAmmoBlock, cachedAmmoBlockPosition, new Vector2(0, 0), new Vector2(0, 0), false, false);
                    SetAnchors(rectQuickBarHolder, cachedQuickBarHolderPosition, new Vector2(1, 0), new Vector2(1, 0), false, false);
                    SetAnchors(rectSniperSlider, cachedSniperSliderPosition, new Vector2(1, 0), new Vector2(1, 0), false, false);
                    SetScale(rectTutorialAimZone, cachedAimLocalScale);
                    SetScale(rectQuickBarHolder, cachedQuickBarHolderScale);
                    SetScale(rectReloadButton, cachedReloadButtonScale);
                    SetScale(rectShotButton, cachedShotButtonScale);
                    SetScale(rectTutorialReloadText, cachedReloadTutorialTextScale);
                    SetScale(rectTutorialShotText, cachedShotTutorialTextScale);
                    SetScale(rectTutorialAimZoneText, cacheAimZoneTutorialTextScale);
                    break;
                // Example: a shot button cached at (150, 80) from the bottom-left anchor becomes
                // (-150, 80) from the bottom-right anchor, the mirror image across the screen.
                case CGameSettings.EControlOrientation.Right:
                    SetAnchors(rectShotButton, cachedShotPosition, new Vector2(1, 0), new Vector2(1, 0), true, false);
                    SetAnchors(rectReloadButton, cachedReloadPosition, new Vector2(1, 0), new Vector2(1, 0), true, false);
                    SetAnchors(rectAmmoBlock, cachedAmmoBlockPosition, new Vector2(1, 0), new Vector2(1, 0), true, false);
                    SetAnchors(rectQuickBarHolder, cachedQuickBarHolderPosition, new Vector2(0, 0), new Vector2(0, 0), true, false);
                    SetAnchors(rectSniperSlider, cachedSniperSliderPosition, new Vector2(0, 0), new Vector2(0, 0), true, false);
                    // Mirroring the x scale flips each element and its children in place, tutorial
                    // texts and the aim zone included; the ammo block and sniper slider keep their
                    // scale.
                    SetScale(rectTutorialAimZone, cachedAimLocalScale, true, false);
                    SetScale(rectQuickBarHolder, cachedQuickBarHolderScale, true, false);
                    SetScale(rectReloadButton, cachedReloadButtonScale, true, false);
                    SetScale(rectShotButton, cachedShotButtonScale, true, false);
                    SetScale(rectTutorialReloadText, cachedReloadTutorialTextScale, true, false);
                    SetScale(rectTutorialShotText, cachedShotTutorialTextScale, true, false);
                    SetScale(rectTutorialAimZoneText, cacheAimZoneTutorialTextScale, true, false);
                    break;
            }

            // Runs for every orientation; before the quick bar has built its buttons the call does
            // nothing.
            gameQuickBar.CheckButtonsOrientation();
        }

        /// <summary>
        /// With useAnchors false the anchors are left alone and the flipped value is written to
        /// localPosition with z = 0; otherwise it is written to anchoredPosition after the anchors
        /// are set.
        /// </summary>
        public void SetAnchors(RectTransform rect, Vector2 cachedPosition, Vector2 anchorMin, Vector2 anchorMax, bool revertPositionX = false, bool revertPositionY = false, bool useAnchors = true)
        {
            if (useAnchors)
            {
                rect.anchorMin = anchorMin;
                rect.anchorMax = anchorMax;
            }

            int x = 1;
            int y = 1;

            if (revertPositionX)
                x = -1;
            if(revertPositionY)
                y = -1;

            if (useAnchors)
                rect.anchoredPosition = new Vector2(cachedPosition.x * x, cachedPosition.y * y);
            else
                rect.localPosition = new Vector3(cachedPosition.x * x, cachedPosition.y * y);
        }

        /// <summary>
        /// Sets localScale from the cached scale, with each flag negating one axis; calling it with
        /// the same cached value always gives the same result.
        /// </summary>
        public void SetScale(RectTransform rect, Vector2 cachedScale, bool revertScaleX = false, bool revertScaleY = false)
        {
            int x = 1;
            int y = 1;

            if (revertScaleX)
                x = -1;
            if (revertScaleY)
                y = -1;

            rect.localScale = new Vector2(cachedScale.x * x, cachedScale.y * y);
        }

        public void AttachToHud(GameObject pGO, EHudEffect pHudEffect = EHudEffect.None)
        {
            // Reparenting leaves the effect list untouched when pHudEffect is None.
            pGO.transform.SetParent(this.transform);

            // An effect already in the list is not added again, so one RemoveHudEffect call clears
            // it whatever the number of attaches.
            if(pHudEffect != EHudEffect.None && !this.hudEffects.Contains(pHudEffect))
            {
                this.hudEffects.Add(pHudEffect);
            }
        }

        public bool IsHudAffectedBy(EHudEffect pHudEffect)
        {
            return this.hudEffects.Contains(pHudEffect);
        }

        public void RemoveHudEffect(EHudEffect pHudEffect)
        {
            // Removing an effect that isn't recorded logs an error and changes nothing.
            if (this.hudEffects.Contains(pHudEffect))
            {
                this.hudEffects.Remove(pHudEffect);
            }
            else
            {
                Debug.LogError("hudEffects neobsahuje " + pHudEffect);
            }
        }

        public void EnableAimSlider(bool pEnable)
        {
            this.sniperModeSliderController.EnableSlider(pEnable);
        }

        public void AdjustHudForWeaponType(EWeaponType pWeaponType, bool pIsShopItem = false)
        {
            // Projectile weapons show the ammo block, and reload can be pressed unless the weapon
            // comes from the shop; the Melee, Tools, Throwable and Usable branches all disable
            // reload and hide ammo. Any other type leaves the HUD unchanged.
            if (pWeaponType == EWeaponType.Projectile)
            {
                if (pIsShopItem)
                    rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                else
                    rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
                rectAmmoBlock.gameObject.SetActive(true);
            }
            else if (pWeaponType == EWeaponType.Melee)
            {
                rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                rectAmmoBlock.gameObject.SetActive(false);
            }
            else if (pWeaponType == EWeaponType.Tools)
            {
                rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                rectAmmoBlock.gameObject.SetActive(false);
            }
            else if (pWeaponType == EWeaponType.Throwable)
            {
                rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                rectAmmoBlock.gameObject.SetActive(false);
            }
            else if (pWeaponType == EWeaponType.Usable)
            {
                rectReloadButton.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                rectAmmoBlock.gameObject.SetActive(false);
            }
        }

        private void CheckHudForGameTypeOrMode(bool pValue, float pFadeTime)
        {
            // In the church tutorial mode the health bar is hidden when the HUD is shown; hiding
            // the HUD never reactivates it here.
            if (pValue && CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
            {
                healthBar.gameObject.SetActive(false);
            }

            // The tutorial branch needs the initial tutorial to be unplayed, the debug skip flag
            // off and the current level to be of tutorial type; then the aim zone follows pValue
            // while the quick bar and slider are off.
            if (!CSingleton<CZombieKiller>.Instance.playedInitialTutorial && !CScriptableSingleton<CConfigDebug>.Instance.dontShowTutorial && CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Tutorial)
            {
                this.rectTutorialAimZone.gameObject.SetActive(pValue);
                this.gameQuickBar.gameObject.SetActive(false);
                this.sniperModeSliderController.gameObject.SetActive(false);
                this.sniperModeSliderController.ShowSniperModeSlider(false, pFadeTime);
            }
            else if(CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Bonus)
            {
                this.rectAmmoBlock.gameObject.SetActive(false);
                this.gameQuickBar.gameObject.SetActive(false);
                this.sniperModeSliderController.gameObject.SetActive(false);
                this.sniperModeSliderController.ShowSniperModeSlider(false, pFadeTime);
            }
            else
            {
                // The slider object is deactivated before ShowSniperModeSlider receives pValue;
                // the quick bar runs its own fade and deferred activation.
                this.sniperModeSliderController.gameObject.SetActive(false);
                this.sniperModeSliderController.ShowSniperModeSlider(pValue, pFadeTime);
                this.gameQuickBar.ShowQuickBar(pValue, pFadeTime);
            }
        }

        private void CacheGameControlHud()
        {
            // Positions are read as anchoredPosition and scales as localScale, the same properties
            // SetAnchors and SetScale write by default.
            cachedShotPosition = rectShotButton.anchoredPosition;
            cachedReloadPosition = rectReloadButton.anchoredPosition;
            cachedAmmoBlockPosition = rectAmmoBlock.anchoredPosition;
            cachedQuickBarHolderPosition = rectQuickBarHolder.anchoredPosition;
            cachedSniperSliderPosition = rectSniperSlider.anchoredPosition;
            cachedAimLocalScale = rectTutorialAimZone.localScale;
            cachedReloadButtonScale = rectReloadButton.localScale;
            cachedShotButtonScale = rectShotButton.localScale;
            cachedQuickBarHolderScale = rectQuickBarHolder.localScale;
            cachedReloadTutorialTextScale = rectTutorialReloadText.localScale;
            cachedShotTutorialTextScale = rectTutorialShotText.localScale;
            cacheAimZoneTutorialTextScale = rectTutorialAimZoneText.localScale;
        }
    }
}
