/*
 * Runs the bonus-round intro by cloning the player camera and animating the clone while the real
 * camera, weapon camera, touch input and HUD are off, then restores them. PlayWelcomeAnimation
 * starts the intro and holds back the enemy wave start. After 2.5 seconds it offers a skip on the
 * black-screen button to players above level 20. SkipCutScene fades for 2 seconds and then calls
 * SwitchBackToPlayerCamera. That method restores the view, starts the held wave and destroys the
 * clone, and runs its work once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
	/// Kontroluje průběh bonusové rundy. Tyto části ovládá:
	/// 	- Přehrání animace hráčovy kamery
	/// 	- Black Screen
	/// 	- Switch z kamery animace na původní hráčovu kameru
	/// </summary>
	public class CBonusRoundController : CExtendedMonoBehaviour
	{
		[SerializeField]
		[Tooltip("Pod objektem Canvas. Na zachycení kliku hráče na obrazovku pro přeskočení intra.")]
		private Button blackScreen;

		[SerializeField]
		[Tooltip("Animátor pro cut scénu.")]
		private RuntimeAnimatorController animatorController;

		private Camera playerCamera;

		private Camera weaponCamera;

		/// <summary>
		/// Null before PlayWelcomeAnimation runs. After Destroy, Unity's null comparison treats it
		/// as null, and SwitchBackToPlayerCamera checks for that.
		/// </summary>
		private GameObject copyCamera;

		private CBonusRoundCameraController bonusCameraController;

		public GameObject screenFade;

		/// <summary>
		/// Set at the end of SwitchBackToPlayerCamera, so any later call returns at once.
		/// </summary>
		private bool isBackToPlayerCamera;

		private void SetSkipIntroOption()
		{
			// The skip prompt appears only from level 21 up, so level 20 gets no skip. It also
			// requires the clone's camera controller to exist.
			if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel() > 20 && !CAssert.IsNull(this.bonusCameraController))
			{
				// přeskočení intra
				CSingleton<CGameController>.Instance.hud.inGameMessage.SetActive(true);
				CSingleton<CGameController>.Instance.hud.inGameMessage.SetText(CSingleton<CTranslation>.Instance.GetText("MainMenu.BonusRound.SkipIntro"));
				this.blackScreen.interactable = true;
				this.blackScreen.GetComponent<Image>().raycastTarget = true;
				// SwitchBackToPlayerCamera removes this listener again with RemoveAllListeners.
				this.blackScreen.onClick.AddListener(new UnityEngine.Events.UnityAction(this.SkipCutScene));
			}
		}

		/// <summary>
		/// Skipne intro animaci a vrátí se zpět k normálnímu průběhu.
		/// </summary>
		public void SkipCutScene()
		{
			CSingleton<CGameController>.Instance.hud.inGameMessage.SetActive(false);
			
			if (!CAssert.IsNull(this.bonusCameraController))
			{
				this.blackScreen.GetComponent<Image>().raycastTarget = false;
				// The camera switch is timed to the same 2 seconds as this fade, so it happens
				// once the fade has run.
				this.bonusCameraController.ScreenFade(false, 2.0f, false);
				this.Timer(new Action(this.SwitchBackToPlayerCamera), 2.0f);
			}
			else
			{
				Debug.LogError("@@@ bonusCameraController is NULL");
			}
		}

		/// <summary>
		/// Přeloží kameru zpět na hráče.
		/// </summary>
		public void SwitchBackToPlayerCamera()
		{
			if (this.isBackToPlayerCamera)
			{
					return;
			}
			
			this.blackScreen.GetComponent<Image>().raycastTarget = false;
			// Raycasts and listeners are cleared before the clone check, so even a call without a
			// clone leaves the button inert.
			this.blackScreen.onClick.RemoveAllListeners();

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

			// Releases the enemy wave that PlayWelcomeAnimation held back through
			// startGameDelayed.
			CSingleton<CGameController>.Instance.enemyWaveController.DelayedStartGame();

			UnityEngine.Object.Destroy(this.copyCamera);

			// The player's own fade object is switched on and faded over 1 second to cover the cut
			// from the clone.
			CSingleton<CGameController>.Instance.playerController.screenFade.SetActive(true);
			CSingleton<CGameController>.Instance.playerController.ScreenFade(true, 1.0f);
	
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(false);
			this.isBackToPlayerCamera = true;
		}


		/// <summary>
		/// Spustí cutscénu s animací v průběhu bonusové rundy
		/// </summary>
		public void PlayWelcomeAnimation()
		{
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart (true);

			this.playerCamera = CSingleton<CGameController>.Instance.fpsCamera;
			this.weaponCamera = CSingleton<CGameController>.Instance.weaponCamera;

			// The controller is set on the player camera before cloning, so the clone inherits it;
			// it is assigned to the clone again below.
			this.playerCamera.GetComponent<Animator>().runtimeAnimatorController = this.animatorController;

			this.copyCamera = UnityEngine.Object.Instantiate(this.playerCamera.gameObject);
			this.bonusCameraController = this.copyCamera.AddComponent<CBonusRoundCameraController>();

			for (int i = 0; i < this.copyCamera.transform.childCount; i++)
			{
				GameObject child = this.copyCamera.transform.GetChild(i).gameObject;
				// Children are matched by name because the clone's children are new objects, not
				// the player's. Every other child is destroyed and the match is kept as
				// screenFade. Destroy is deferred to the end of the frame, so childCount and
				// indices stay stable during the loop.
				if (child.name != CSingleton<CGameController>.Instance.playerController.screenFade.name)
				{
					UnityEngine.Object.Destroy(child);
				}
				else
				{
					this.screenFade = child;
					this.screenFade.SetActive(true);
				}

			}
			// The pain and shake components copied along with the camera are removed from the
			// clone.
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

			// The wave controller holds the game start until SwitchBackToPlayerCamera calls
			// DelayedStartGame.
			CSingleton<CGameController>.Instance.enemyWaveController.startGameDelayed = true;

			if (CSingleton<CGameController>.Instance.playerController.screenFade != null)
			{
				CSingleton<CGameController>.Instance.playerController.screenFade.SetActive(true);
			}

			bonusCameraController.ScreenFade(true, 3, true);

			// The skip option is offered 2.5 seconds in, inside the 3-second opening fade.
			this.Timer(new Action(this.SetSkipIntroOption), 2.5f);
		}
	}
}
