/*
 * Runs the spider boss intro. The screen fades to black and input, HUD and throwable aim are
 * disabled. In the fade callback the cutscene sound plays, the player rotation resets, the screen
 * fades back and the spider head flag is pulsed. EndSpiderScene is scheduled for the clip length
 * plus one second; it re-enables everything and starts fight music.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CSpiderRoundController : MonoBehaviour
	{
		[SerializeField]
		private Animator playerHeadAnimator;

		[SerializeField]
		public AnimationClip spiderAnimation;

		public void StartSpiderScene()
		{ 
			Debug.Log ("spider");

			CSingleton<CGameController>.Instance.playerController.SetBlackScreenAlpha(1f, 1f, StartAnimation);

			CSingleton<CGameController>.Instance.playerController.ActivateThrowableWeaponAim(false);
			CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ResetSliderToDefault();

			//Stopping player ability to shooting and movement
			CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(false, 0f);
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(true);

			// The timer starts now rather than when the fade finishes. For example, a 3-second
			// clip ends the scene after 4 seconds.
			float animTime = spiderAnimation.length + 1f;
			this.Timer(EndSpiderScene, animTime);
		}

		private void StartAnimation()
		{
			CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.BossSpiderCutscene, false);

			CSingleton<CGameController>.Instance.fpsTouchController.ResetPlayerRotation();
			CSingleton<CGameController>.Instance.playerController.SetBlackScreenAlpha(0f, 1f, null);
			// The flag stays raised for one second, then the timer below clears it.
			this.playerHeadAnimator.SetBool("spider", true);
			this.Timer(delegate
				{
					this.playerHeadAnimator.SetBool("spider", false);
				}, 
			1f);
		}

		private void EndSpiderScene()
		{
			Debug.Log ("EndSpiderScene");

			//Enabling player movement and shooting
			CSingleton<CGameController>.Instance.playerController.EnableTouchController(true);
			CSingleton<CGameController>.Instance.hud.SetHudComponentsVisible(true, 0.0f);
			CSingleton<CGameController>.Instance.hud.levelWelcome.bossWelcome.SetActive(false);
			CSingleton<CGameController>.Instance.OnSpecialRoundVideoStart(false);

			CSingleton<CZombieKiller>.Instance.soundManager.StartFightMusicWithTween();

			CSingleton<CGameController>.Instance.playerController.ActivateThrowableWeaponAim(true);
		}
	}
}
