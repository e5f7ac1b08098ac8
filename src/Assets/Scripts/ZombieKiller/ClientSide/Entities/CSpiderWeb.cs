/*
 * Web that the player clicks away. Awake checks its references and shows the hint hand. Each click
 * through button_WebClick spends one life and restarts the scaler pulse. When lives reach 0, the
 * web object is destroyed, touch control, the weapon controller, cursor lock and the crosshair are
 * turned back on, and the SpiderWeb HUD effect is removed. With the default of 1 life, the first
 * click breaks it.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CSpiderWeb : MonoBehaviour
	{

		[SerializeField]
		[Tooltip("Pulse sítě po kliknutí.")]
		private CScaleAnimationComponent scaler = null;

		[SerializeField]
		[Tooltip("Nápověda klikání.")]
		private GameObject hintHand = null;

		[SerializeField]
		[Tooltip("Počet kliků potřebných pro zničení sítě.")]
		private int lives = 1;

		void Awake()
		{
			CAssert.IsAssigned(this.scaler);
			CAssert.IsAssigned(this.hintHand);
			this.hintHand.SetActive(true);
		}

		public void button_WebClick()
		{
			this.OnWebClick();
		}

		private void OnWebClick()
		{
			this.lives--; 
			this.scaler.counter = 1;
			this.scaler.StartPulse();

			if (this.lives <= 0)
			{
				this.DestroyWeb();
			}
		}

		private void DestroyWeb()
		{
			Destroy(this.gameObject);

			CSingleton<CGameController>.Instance.playerController.EnableTouchController(true);
			CSingleton<CGameController>.Instance.playerController.weaponController.EnableController(true, true, false, false, false);
			CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.SetCursorLock(true);
			CSingleton<CGameController>.Instance.hud.RemoveHudEffect(EHudEffect.SpiderWeb);
			CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(true);
		}
	}
}
