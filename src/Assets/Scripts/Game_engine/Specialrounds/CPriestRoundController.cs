/*
 * Runs the priest boss intro. The screen fades to black and player input, HUD and throwable aim
 * are turned off. In the fade callback the cutscene sound plays, the player rotation resets and a
 * head animation flag is pulsed. After the clip length plus one second, everything is restored and
 * fight music starts. StartPriestScene schedules EndPriestScene on its own timer, independent of
 * the fade callback.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CPriestRoundController : MonoBehaviour
	{
		[SerializeField]
		private Animator playerHeadAnimator;

		[SerializeField]
		private AnimationClip priestAnimation;

		public void StartPriestScene()
		{
			Debug.Log("priest");
			// StartAnimation is passed as the callback of this 1-second fade to black.
			CSingleton<CGameController>.Instance.playerController.SetBlackScreenAlpha(1f, 1f, StartAnimation);
			CSingleton<CGameController>.Instance.playerController.ActivateThrowableWeaponAim(false);
			CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ResetSliderToDefault();

			//Stopping player ability to shooting and movement
			CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(false, 0f);
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(true);

			// The timer is counted from this call, not from when the animation starts. For
			// example, a 4-second clip ends the scene 5 seconds after StartPriestScene.
			float animTime = priestAnimation.length + 1f;
			this.Timer(EndPriestScene, animTime);
		}

		private void StartAnimation()
		{
			CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.BossPriestCutscene, false);

			CSingleton<CGameController>.Instance.fpsTouchController.ResetPlayerRotation();
			CSingleton<CGameController>.Instance.playerController.SetBlackScreenAlpha(0f, 1f, null);
			this.playerHeadAnimator.SetBool("priest", true);
			this.Timer(delegate
			{
				this.playerHeadAnimator.SetBool("priest", false);
			}, 1f);
		}

		private void EndPriestScene()
		{
			CSingleton<CGameController>.Instance.playerController.EnableTouchController(true);
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(true, 0.0f);
			CSingleton<CGameController>.Instance.hud.levelWelcome.bossWelcome.SetActive(false);
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(false);

			CSingleton<CZombieKiller>.Instance.soundManager.StartFightMusicWithTween();

			CSingleton<CGameController>.Instance.playerController.ActivateThrowableWeaponAim(true);
		}
	}
}
