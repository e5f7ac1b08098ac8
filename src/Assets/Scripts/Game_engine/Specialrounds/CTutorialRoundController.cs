/*
 * Plays the tutorial intro on a clone of the player camera, like the bonus round, and also drives
 * tutorial music, display timeout, a cutscene black screen and analytics events. A
 * CTutorialRoundCameraController is added to the clone. Its animation_SwitchBackToPlayerCamera
 * forwards to the tutorial controller held by the special rounds manager. Its ScreenFade tweens
 * the alpha of the player's fade material. PlayWelcomeAnimation sets the running flag and hides
 * the player view; SwitchBackToPlayerCamera later restores the view, starts the held wave and
 * clears the flag.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
	public class CTutorialRoundCameraController : MonoBehaviour
	{
		/// <summary>
		/// Reaches the tutorial controller through the special rounds manager rather than a stored
		/// reference.
		/// </summary>
		public void animation_SwitchBackToPlayerCamera()
		{
			Debug.Log ("animation_SwitchBackToPlayerCamera");
			CSingleton<CGameController>.Instance.specialRoundsManager.tutorialRound.SwitchBackToPlayerCamera();
		}

		//pUnFadeIn - true (plné černá) / false (standardní obraz)
		public void ScreenFade(bool pFadeIn, float pTime)
		{
			// With pFadeIn true, alpha goes from 1 to 0; with false, from 0 to 1. For example,
			// ScreenFade(true, 3) tweens alpha from 1 to 0 over 3 seconds.
			int fromValue = pFadeIn ? 1:0;
			int toValue = pFadeIn ? 0:1;

			GameObject screenFadeGO = CSingleton<CGameController>.Instance.playerController.screenFade;
			Renderer rend = screenFadeGO.GetComponent<Renderer>();
			LeanTween.value(screenFadeGO, fromValue, toValue, pTime)
			.setOnUpdate((float val)=>
			{
				// Reads the current colour on each update, so only alpha changes and RGB is kept.
				Color originCol = rend.material.color;
				rend.material.color = new Color(originCol.r, originCol.g, originCol.b, val);
			});
		}
	}


	public class CTutorialRoundController : CExtendedMonoBehaviour
	{
		[SerializeField]
		[Tooltip("Pod objektem Canvas. Na zachycení kliku hráče na obrazovku pro přeskočení intra.")]
		private Button blackScreen;

		[SerializeField]
		[Tooltip("Animátor pro cut scénu.")]
		private RuntimeAnimatorController animatorController;

		private Camera playerCamera;

		private Camera weaponCamera;

		private GameObject copyCamera;

		private CTutorialRoundCameraController tutorialCameraController;

		/// <summary>
		/// True from PlayWelcomeAnimation until a skip or a switch back; read through
		/// IsTutorialCutsceneRunning.
		/// </summary>
		private bool tutorialCutsceneRunning = false;

		void Awake()
		{
			CAssert.IsAssigned(this.blackScreen);
			CAssert.IsAssigned(this.animatorController);
		}

		// --- KopChed z BonusRound ---

		/// <summary>
		/// Skipne intro animaci a vrátí se zpět k normálnímu průběhu.
		/// </summary>
		public void SkipCutScene()
		{
			CSingleton<CGameController>.Instance.hud.inGameMessage.SetActive(false);

			if (!CAssert.IsNull(this.tutorialCameraController))
			{
				this.blackScreen.GetComponent<Image>().raycastTarget = false;
				// The fade object is activated first, because the tween writes to its renderer.
				CSingleton<CGameController>.Instance.playerController.screenFade.SetActive(true);
				this.tutorialCameraController.ScreenFade(false, 2.0f);
				this.Timer(delegate
					{
						this.SwitchBackToPlayerCamera();
					}, 
				2.0f);
			}
			else
			{
				Debug.LogError("@@@ tutorialCameraController is NULL");
			}

			// Cleared even when the controller is missing, so the flag can be false while the
			// clone is still showing.
			this.tutorialCutsceneRunning = false;
		}

		/// <summary>
		/// Přeloží kameru zpět na hráče.
		/// </summary>
		public void SwitchBackToPlayerCamera()
		{
			// A destroyed or never-created clone means the switch already happened, so repeated
			// calls from the skip timer and the forwarded method do nothing.
			if (this.copyCamera == null)
			{
				// už je kamera přepnutá
				return;
			}

			CSingleton<CGameController>.Instance.hud.inGameMessage.SetActive(false);

			this.copyCamera.GetComponent<Camera>().enabled = false;
			this.playerCamera.gameObject.SetActive(true);

			CSingleton<CGameController>.Instance.playerController.EnableTouchController(true);

			// ON WEAPON
			this.weaponCamera.enabled = true;

			// ON HUD
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(true, 0.0f);

			// Releases the wave start that PlayWelcomeAnimation held back through
			// startGameDelayed.
			CSingleton<CGameController>.Instance.enemyWaveController.DelayedStartGame();

			UnityEngine.Object.Destroy(this.copyCamera);

			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(false);

			// Reverses the settings changed at cutscene start: music stops, the tutorial black
			// screen goes off and the display timeout is enabled again.
			CSingleton<CZombieKiller>.Instance.soundManager.StopTutorialMusicWithTween();

			CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendStartTutorialGameChurchFirstPass();

			CSingleton<CGameController>.Instance.hud.EnableTutCutsceneBlackScreen(false);

			CSingleton<CZombieKiller>.Instance.settings.EnableDisplayTimeout(true);

			this.tutorialCutsceneRunning = false;
		}

		// --- /KopChed z BonusRound ---
		public bool IsTutorialCutsceneRunning()
		{
			return this.tutorialCutsceneRunning;
		}

		/// <summary>
		/// Spustí cutscénu s animací v průběhu bonusové rundy
		/// </summary>
		public void PlayWelcomeAnimation()
		{
			Debug.Log("PLAY");
			this.tutorialCutsceneRunning = true;

			CSingleton<CZombieKiller>.Instance.soundManager.StartTutorialMusicWithTween();
			CSingleton<CZombieKiller>.Instance.settings.EnableDisplayTimeout (false);
			CSingleton<CGameController>.Instance.hud.EnableTutCutsceneBlackScreen(true);


			CSingleton<CGoogleAnalyticsZK>.Instance.firstPassPrefs.SendStartCutsceneTutorialChurchFirstPass();
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(true);

			this.playerCamera = CSingleton<CGameController>.Instance.fpsCamera;
			this.weaponCamera = CSingleton<CGameController>.Instance.weaponCamera;

			this.copyCamera = UnityEngine.Object.Instantiate(this.playerCamera.gameObject);
			this.tutorialCameraController = this.copyCamera.AddComponent<CTutorialRoundCameraController>();

			// Destroy is deferred to the end of the frame, so childCount and indices stay constant
			// while iterating.
			for (int i = 0; i < this.copyCamera.transform.childCount; i++)
			{
				GameObject child = this.copyCamera.transform.GetChild(i).gameObject;
				if (child != CSingleton<CGameController>.Instance.playerController.screenFade)
				{
					UnityEngine.Object.Destroy(child);
				}

			}

			UnityEngine.Object.Destroy(this.copyCamera.GetComponent<CPainHUD>());
			UnityEngine.Object.Destroy(this.copyCamera.GetComponent<CCameraShaker>());

			// ON ANIMATED CAMERA
			this.copyCamera.GetComponent<Camera>().enabled = true;

			// OFF PLAYER CAMERA
			this.playerCamera.gameObject.SetActive(false);

			CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);

			// OFF WEAPON
			this.weaponCamera.enabled = false;

			// SPOUST ANIMACI
			this.copyCamera.GetComponent<Animator>().enabled = true;
			copyCamera.GetComponent<Animator>().runtimeAnimatorController = this.animatorController;

			// OFF HUD
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(false, 0.0f);

			// Holds the enemy wave start until SwitchBackToPlayerCamera calls DelayedStartGame.
			CSingleton<CGameController>.Instance.enemyWaveController.startGameDelayed = true;

			CSingleton<CGameController>.Instance.playerController.screenFade.SetActive(true);
			// Tweens the player's fade material from alpha 1 to 0 over 3 seconds.
			tutorialCameraController.ScreenFade(true, 3);
		}
	}
}
