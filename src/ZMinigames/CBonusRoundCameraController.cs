/*
 * Lets animation events and other callers act on the game controller's bonus round: one method
 * returns to the player camera, and ScreenFade tweens the alpha of the bonus round's screen-fade
 * object.
 */
using InfimaGames.LowPolyShooterPack;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
public class CBonusRoundCameraController : MonoBehaviour
{
	public CBonusRoundCameraController()
	{
	}

	public void animation_SwitchBackToPlayerCamera()
	{
		CSingleton<CGameController>.Instance.specialRoundsManager.bonusRound.SwitchBackToPlayerCamera();
	}

	public void ScreenFade(bool pFadeIn, float pTime, bool pForce = false)
	{
		int from = (pFadeIn) ? 1 : 0;
		int to = (pFadeIn) ? 0 : 1;

		var bonusRound = CSingleton<CGameController>.Instance.specialRoundsManager.bonusRound;
		GameObject go = bonusRound.screenFade;
		
		if (go == null)
		{
			Debug.LogWarning("FAIL");
			return;
		}

		Renderer rend = go.GetComponent<Renderer>();
		// Unless pForce is set, the fade is skipped when the alpha is already within 0.1 of the
		// target. For example, fading in (target 0) at alpha 0.05 does nothing.
		if (!pForce && System.Math.Abs(rend.material.color.a - to) < 0.1f)
		{
			return;
		}

		// Cancels any running tween on the object so two fades don't fight over the alpha.
		LeanTween.cancel(go);
		LeanTween.value(go, from, to, pTime).setOnUpdate((float val) =>
		{
			rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, val);
		});
	}
}
}
