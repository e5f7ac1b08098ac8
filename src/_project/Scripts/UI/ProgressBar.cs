/*
 * Draws a percentage as a bar fill: a 3D fill object is scaled on x, and a canvas bar sets an
 * Image fillAmount instead, with optional percent text.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	public class CProgressBar : MonoBehaviour
	{
		#region pom
		[Tooltip("Pivonné. Reference na ProgressBarFill")]
		[SerializeField]
		private GameObject progressBar;
		[SerializeField, Tooltip("Nepovinné. Textové zobrazení procent progresu. Formát: 100%")]
		private Text progressText;
		[SerializeField]
		private bool isOnCanvas;
		private Image progressBarImage;

		public float percentage = 100;
		#endregion
		
		#region standard methods
		private void Awake()
		{
			CAssert.IsAssigned (progressBar);

			if (isOnCanvas)
			{
				progressBarImage = progressBar.GetComponent<Image> ();
			}
		}
		#endregion

		public void UpdateProgressBar(float pPercentage)
		{
			percentage = pPercentage;
			// Fetches the Image here too when it has not been cached yet.
			if (isOnCanvas && progressBarImage == null)
			{
				progressBarImage = progressBar.GetComponent<Image> ();
			}
			
			// Negative input shows as zero, but the stored percentage keeps the raw value; for
			// example, -20 stores -20 and shows 0%.
			pPercentage = Mathf.Max (pPercentage, 0);
			
			//3D hp bar
			if (!isOnCanvas)
			{
				progressBar.transform.localScale = new Vector3 (pPercentage/100, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
			}
			else
			{
				progressBarImage.fillAmount = pPercentage/100;
			}
			if (progressText != null)
			{
				progressText.text = pPercentage + "%";
			}
		}
	}
}
