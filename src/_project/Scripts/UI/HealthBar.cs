/*
 * Turns a progress bar to face the same way as the FPS camera every frame, and hides it once its
 * percentage reaches zero or below.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CHealthBar : CProgressBar
	{
		private void OnEnable()
		{
			gameObject.SetActive(true);
		}
		private void Update()
		{
			transform.rotation = CSingleton<CGameController>.Instance.fpsCamera.transform.rotation;
		}
		public void UpdateHealthBar(float pPercentage)
		{
			UpdateProgressBar (pPercentage);
			if (pPercentage <= 0)
			{
				Activate(false);
			}
		}

		public void Activate(bool pValue)
		{
			gameObject.SetActive (pValue);
		    if (pValue)
		    {
		        // Showing the bar always resets it to full, 100 percent.
		        UpdateHealthBar(100);
		    }
		}
	}
}
