//-----------------------------------------------------------------------------
// Name:    CDisplayFps
// Desc:	Zobrazuje na UnityEngine.UI.Text FPS
//-----------------------------------------------------------------------------
namespace SolvoTix
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Zobrazuje na UnityEngine.UI.Text FPS.
    /// </summary>
    [RequireComponent(typeof(Text))]
	public class CDisplayFps : MonoBehaviour
	{
	//---SERIALIZED VARIABLES---
        /// <summary>
        /// Ako casto sa bude aktualizovat text.
        /// </summary>
        [SerializeField][Tooltip("Ako casto sa bude aktualizovat text")]
        private float updateTime = 0.5f;
        /// <summary>
        /// Ci sa ma skript zapnut automaticky.
        /// </summary>
        [SerializeField][Tooltip("Ci sa ma skript zapnut automaticky")]
        private bool autoStart = true;

        /// <summary>
        /// Running coroutine, or null while stopped; EnableCounter and DisableCounter keep this in
        /// step so at most one counter runs.
        /// </summary>
        private Coroutine counter;

        private void Start()
        {
            if (autoStart)
            {
                EnableCounter();
            }
        }

        //---PUBLIC FUNCTIONS---
        /// <summary>
        /// Zapnutie merania FPS skriptom.
        /// </summary>
        public void EnableCounter()
        {
            if (counter == null)
            {
                counter = StartCoroutine(Count());
            }
        }

        /// <summary>
        /// Vypnutie merania FPS skriptom.
        /// </summary>
        public void DisableCounter()
        {
            if (counter != null)
            {
                StopCoroutine(counter);
                // Cleared so a later EnableCounter can start a new coroutine.
                counter = null;
            }
        }

        /// <summary>
        /// Averages over each real-time window: frames rendered divided by unscaled seconds
        /// elapsed, e.g. 30 frames in 0.5 s shows "60 FPS". The realtime wait and unscaledTime keep
        /// the reading independent of Time.timeScale.
        /// </summary>
        private System.Collections.IEnumerator Count()
        {
            Text text = GetComponent<Text>();
            while (true)
            {
                int frames = Time.frameCount;
                float time = Time.unscaledTime;
                yield return new WaitForSecondsRealtime(updateTime);
                text.text = Mathf.RoundToInt((Time.frameCount - frames) / (Time.unscaledTime - time)) + " FPS";
            }
        }
	}
}
