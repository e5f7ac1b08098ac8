#region Usings

using System;
using System.Collections;
using UnityEngine;

#endregion

namespace SolvoTix
{
	/// <summary>
	/// Timer extensions.
	/// </summary>
	public static class CTimerExtensionsForMonoBehaviour
	{
		/// <summary>
		/// Runs as a coroutine. The first call comes after pDelay, then one call every pPause until
		/// pCount calls in total, or forever when pInfinite is set. The first call is
		/// unconditional, so pCount of 0 or 1 still gives one call.
		/// </summary>
		private static IEnumerator Invoker(Action pAction, float pDelay, int pCount, float pPause,
			bool pUseTimeScale, bool pInfinite)
		{
			float currentTimer = 0;

			// With pDelay of 0 or less this loop is skipped, so the action runs inside
			// StartCoroutine, before Timer returns.
			while (currentTimer < pDelay)
			{
				currentTimer += GetDeltaTime(pUseTimeScale);

				yield return null;
			}

			pAction();
			pCount--;

			currentTimer = 0;

			while (pCount > 0 || pInfinite)
			{
				// Time is checked once per frame, so each interval is rounded up to frame steps.
				// With pCount 3, calls come near pDelay, pDelay + pPause and pDelay + 2 * pPause.
				if (currentTimer < pPause)											// pokud časovač ještě pořád neběží
				{
					currentTimer += GetDeltaTime(pUseTimeScale);					// navýšíme čítač času
				}
				else																// když nám čas doběhl
				{
					pCount--;														// snížíme čítač opakování
					currentTimer = 0;												// resetnemě časovač
					pAction();														// spustíme cílovou funkci
				}

				yield return null;
			}
		}

		private static float GetDeltaTime(bool pUseTimeScale)
		{
			return pUseTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
		}

		#region Timers

		/// <summary>
		/// Starts the timer thread.
		/// </summary>
		/// <returns>The invoker.</returns>
		/// <param name="pMono">Mono.</param>
		/// <param name="pDelegate">Delegat</param>
		/// <param name="pDelay">Time in second.</param>
		/// <param name="pUseTimeScale">If set TimeScale will be used.</param>
		public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, bool pUseTimeScale = true)
		{
			IEnumerator coroutine = Invoker(pDelegate, pDelay, 1, 0f, pUseTimeScale, false);
			pMono.StartCoroutine(coroutine);
			// The returned enumerator is the handle StopTimer needs; no other instance stops this
			// timer.
			return coroutine;
		}

		/// <summary>
		/// Starts the timer thread.
		/// </summary>
		/// <returns>The invoker.</returns>
		/// <param name="pMono">Mono.</param>
		/// <param name="pDelegate">Delegate.</param>
		/// <param name="pDelay">Time in second.</param>
		/// <param name="pCount">Číslo počtu opakování.</param>
		/// <param name="pPause">Doba mezi opakováním.</param>
		/// <param name="pUseTimeScale">If set TimeScale will be used.</param>
		public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, int pCount,
			float pPause, bool pUseTimeScale = true)
		{
			IEnumerator coroutine = Invoker(pDelegate, pDelay, pCount, pPause, pUseTimeScale, false);
			pMono.StartCoroutine(coroutine);
			return coroutine;
		}

		/// <summary>
		/// Starts the timer thread.
		/// </summary>
		/// <returns>The invoker.</returns>
		/// <param name="pMono">Mono.</param>
		/// <param name="pDelegate">Delegate.</param>
		/// <param name="pDelay">Time in second.</param>
		/// <param name="pPause">Doba mezi opakováním.</param>
		/// <param name="pUseTimeScale">If set TimeScale will be used.</param>
		public static IEnumerator Timer(this MonoBehaviour pMono, Action pDelegate, float pDelay, float pPause,
			bool pUseTimeScale = true)
		{
			// The count is ignored because pInfinite keeps the loop alive, so the timer only ends
			// through StopTimer or when the MonoBehaviour stops its coroutines.
			IEnumerator coroutine = Invoker(pDelegate, pDelay, 0, pPause, pUseTimeScale, true);
			pMono.StartCoroutine(coroutine);
			return coroutine;
		}

		/// <summary>
		/// Stop timer asynchronously.
		/// </summary>
		/// <returns>The invoke.</returns>
		/// <param name="pMono">Mono.</param>
		/// <param name="pDelegate">Delegat na stoprutinu.</param>
		public static void StopTimer(this MonoBehaviour pMono, IEnumerator pDelegate)
		{
			// Must be called on the same MonoBehaviour that started the coroutine.
			pMono.StopCoroutine(pDelegate);
		}
		
		#endregion
	}
}
