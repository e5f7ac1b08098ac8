/*
 * Sniper zoom UI: a slider that, once its value passes a small threshold, puts the weapon into aim
 * mode and drives camera FOV and weapon sensitivity, along with fades for the slider and the scope
 * overlay images. Update decides each frame whether aim is on and whether value changes may affect
 * the FOV. The onValueChanged listener added by Init applies FOV and sensitivity only while that
 * flag is set. EnableSlider switches the whole mechanism on or off, and turning it off resets the
 * zoom.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CSniperModeSlider : MonoBehaviour {
		private bool initializedSlider;

		[SerializeField]
		[Header("Sniper Slider")]
		[Tooltip("Povinne.")]
		private Slider slider;
		[SerializeField]
        [Tooltip("Povinne.")]
		private Image sliderBackground;
		[Tooltip("Povinne.")]
        [SerializeField]
		private Image sliderHandleImage;
		bool aimEnabled;

		[SerializeField]
		[Header("Sniper View")]
		[Tooltip("Povinne.")]
		private Image[] sniperViewImages;

		bool canAffectFPSCameraFOV;

		private void Awake() {


		}

		private void Start() {
			Init();
		}

		/// <summary>
		/// Runs only while aimEnabled, and the 0.05 threshold gives a dead zone near zero. Aim is
		/// left unchanged while the weapon is switching off.
		/// </summary>
		private void Update() {
			if (aimEnabled) {

				if (slider.value > 0.05f) {
					if (CSingleton<CGameController>.Instance.playerController.weaponController.State != EWeaponState.SwitchingOff) {
						CSingleton<CGameController>.Instance.playerController.weaponController.SetAim(true);
					}

					canAffectFPSCameraFOV = true;
				} else {
					if (CSingleton<CGameController>.Instance.playerController.weaponController.State != EWeaponState.SwitchingOff) {
						CSingleton<CGameController>.Instance.playerController.weaponController.SetAim(false);
					}

					canAffectFPSCameraFOV = false;
				}
			}
		}

		/// <summary>
		/// Runs Init here too, so the listener exists even if this is called before Start. Fades
		/// the background and handle alpha between 0 and 1 over pFadeTime.
		/// </summary>
		public void ShowSniperModeSlider(bool pShow, float pFadeTime = 1f) {

			if (!initializedSlider) {
				Init();
			}

			if (pShow) {
				LeanTween.value(gameObject, SniperSliderElementsAlpha, 0, 1, pFadeTime);
			} else {
				LeanTween.value(gameObject, SniperSliderElementsAlpha, 1, 0, pFadeTime);
			}
		}

		/// <summary>
		/// The tween belongs to the first overlay image's GameObject, so the array must not be
		/// empty. Cancelling first stops an earlier fade from competing with the new one, and
		/// onCompleteAction runs when the fade ends.
		/// </summary>
		public void ShowSniperModeView(bool pShow, Action onCompleteAction, float pFadeTime = 1f) {
			if (pShow) {
				LeanTween.cancel(sniperViewImages[0].gameObject);
				LeanTween.value(sniperViewImages[0].gameObject, SniperViewElementsAlpha, 0, 1, pFadeTime).setOnComplete(onCompleteAction);
			} else {
				LeanTween.cancel(sniperViewImages[0].gameObject);
				LeanTween.value(sniperViewImages[0].gameObject, SniperViewElementsAlpha, 1, 0, pFadeTime).setOnComplete(onCompleteAction);
			}
		}

		/// <summary>
		/// Turning it off zeroes the slider and resets sensitivity but leaves the GameObject
		/// active; Deactivate is what hides it. Turning it on also activates the GameObject.
		/// </summary>
		public void EnableSlider(bool pEnable) {
			aimEnabled = pEnable;
			slider.interactable = pEnable;
			if (!pEnable) {
				ResetSliderToDefault();
			}

			if (pEnable) {
				ActivateSlider(true);
			}
		}

		/// <summary>
		/// Adds a delta instead of setting a value, and only while the slider is interactable;
		/// Unity's Slider clamps the result to its range.
		/// </summary>
		public void ChangeSliderValue(float pValue) {
			if (slider.interactable) {
				slider.value += pValue;
			}
		}

		public void Deactivate() {
			ActivateSlider(false);
		}

		public void ResetSliderToDefault() {
			slider.value = 0.0f;
			CSingleton<CGameController>.Instance.SetWeaponSensitivityValue(1f);
		}

		private void Init() {
			initializedSlider = true;
			slider.onValueChanged.AddListener(CheckFPSCameraFOV);
		}

		/// <summary>
		/// Does nothing unless Update last saw the slider above the threshold. Sensitivity is a
		/// value scaled from the slider, multiplied by an eased factor raised to the power 2.2; an
		/// eased value of 1.2, for example, gives a factor of about 1.49.
		/// </summary>
		private void CheckFPSCameraFOV(float pValue) {
			if (canAffectFPSCameraFOV) {


				float fov = CUtilsZK.ScaleValueToNewRange(0f, 1f, 50f, 1f, pValue);
				CSingleton<CGameController>.Instance.playerController.SetFpsCameraFOV(fov);

				float scaleMultiple = Mathf.Pow(CEasingFunction.EaseInSine(1f, 1.2f, pValue), 2.2f);

				CSingleton<CGameController>.Instance.SetWeaponSensitivityValue(CUtilsZK.ScaleValueToNewRange(0f, 1f, 1f, 4.5f, pValue) * scaleMultiple);
			}
		}

		private void SniperSliderElementsAlpha(float pValue) {
			sliderBackground.color = new Color(sliderBackground.color.r, sliderBackground.color.g, sliderBackground.color.b, pValue);
			sliderHandleImage.color = new Color(sliderHandleImage.color.r, sliderHandleImage.color.g, sliderHandleImage.color.b, pValue);
		}

		private void SniperViewElementsAlpha(float pValue) {
			for (int i = 0; i < sniperViewImages.Length; i++) {
				sniperViewImages[i].color = new Color(sniperViewImages[i].color.r, sniperViewImages[i].color.g, sniperViewImages[i].color.b, pValue);
			}
		}

		private void ActivateSlider(bool pActivate) {
			gameObject.SetActive(pActivate);
		}
	}
}
