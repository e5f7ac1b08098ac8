/*
 * Covers the screen with a black texture drawn in OnGUI at opacity alpha, and fades that opacity
 * toward clear, toward black, or clear and then back to black. Each Start method sets fadeType,
 * calls Prepare to stop the previous fade loop and reset completion, and then starts Loop. Loop
 * steps alpha every frame by deltaTime divided by the fade speed until it reaches a threshold. On
 * completion Loop runs the caller's callback and loads the scene stored by LoadSceneInEnd, if any.
 * Reset sets active false, which ends a running Loop at its next frame without callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace SolvoTix
{
	/// <summary>
	/// Singleton, ktery umožňuje zeyprzitedniti po scene.
	/// </summary>
	[CSingletonAttribute(dontDestroyOnLoad: true)]
	public class CSceneFadeOutSingleton : CSingleton<CSceneFadeOutSingleton>
	{
		/// <summary>
		/// Seconds a full fade takes: at 60 fps each frame moves alpha by about 0.0167 / 0.4 ≈
		/// 0.042, so going from 1 to the 0.05 threshold takes about 23 frames.
		/// </summary>
		public const float C_DEFAULT_FADE_SPEED = 0.4f;
		public EFadeType fadeType;

		public enum EFadeType
		{
			startScene,
			endScene,
			newChapter
		};

		public float fadeSpeed = C_DEFAULT_FADE_SPEED;
		/// <summary>
		/// Opacity of the overlay: 1 is fully black, and 0 draws nothing.
		/// </summary>
		private float alpha = 1.0f;
		public bool active;

		private Texture2D fadeTexture;
		private bool finalSceneCompleted;
		private string sceneName;
		/// <summary>
		/// 0  Fade in, 1 Fade out
		/// </summary>
		private int chapterProcess;
		private Coroutine loopCoroutine;


		private void OnGUI()
		{
			if (alpha == 0)
			{
				return;
			}

			// Blends the current GUI tint toward clear by 1 - alpha, so alpha 0.25 moves it three
			// quarters of the way to transparent; lower GUI.depth values draw on top of other
			// OnGUI content.
			GUI.color = Color.Lerp(GUI.color, Color.clear, 1 - alpha);
			GUI.depth = -100;

			if (fadeTexture == null)
			{
				CDebug.LogWarning("Not defined texture !! - nemuzeme pouzit fadeout/in");
			}
			else
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}

		protected override void Init()
		{
			// A 1×1 black texture that OnGUI stretches over the whole screen.
			fadeTexture = CreateTexture2D();

		}

		private void FadeToClear(float pValue)
		{

			alpha -= pValue;
			alpha = Mathf.Clamp01(alpha);

		}

		private void FadeToBlack(float pValue)
		{
			alpha -= -pValue;
			alpha = Mathf.Clamp01(alpha);
		}

		private Texture2D CreateTexture2D()
		{
			Texture2D result = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			result.SetPixel(0, 0, Color.black);
			result.Apply();

			return result;
		}

		/// <summary>
		/// Loop which make fade in or fade out.
		/// </summary>
		/// <param name="pFadeSpeed"></param>
		/// <param name="pAction"></param>
		/// <param name="pActionChapterOne"></param>
		/// <param name="pUseTimesSale">Pokud true - pouziva se unityTime.DeltaTime, pokud false, tak interni CTimer</param>
		/// <returns></returns>
		private IEnumerator Loop(float pFadeSpeed, System.Action pAction, System.Action pActionChapterOne = null, bool pUseTimesSale = false)
		{
			CTimer timer = null;
			if (!pUseTimesSale)
			{
				timer = CSingleton<CTimer>.Instance;
			}

			while (active)
			{
				// pUseTimesSale true uses Unity's scaled delta time; otherwise the step uses the
				// CTimer singleton's deltaTime.
				float time = (pUseTimesSale ? Time.deltaTime:  timer.deltaTime) / pFadeSpeed;

				switch (fadeType)
				{
					case EFadeType.startScene:
						FadeToClear(time);
						// Snaps to the end value once alpha is within 0.05 of it.
						if (alpha <= 0.05f)
						{
							alpha = 0;
							finalSceneCompleted = true;
						}
						break;

					case EFadeType.endScene:
						FadeToBlack(time);
						if (alpha >= 0.95f)
						{
							alpha = 1.0f;
							finalSceneCompleted = true;
						}

						break;

					// Two phases: clear the screen and run pActionChapterOne, then fade back to
					// black and complete.
					case EFadeType.newChapter:
						//Fade in prvni stavu
						if (chapterProcess == 0)
						{
							FadeToClear(time);
							if (alpha <= 0.05f)
							{
								alpha = 0;
								chapterProcess++;


								if (pActionChapterOne != null)
								{
									pActionChapterOne();
								}
							}
						}
						//Fade out druheho stavu
						else if (chapterProcess == 1)
						{
							FadeToBlack(time);
							if (alpha >= 0.95f)
							{
								alpha = 1.0f;
								finalSceneCompleted = true;
								chapterProcess = 0;
							}
						}

						break;
				}

				if (finalSceneCompleted)
				{
					if (pAction != null)
					{
						pAction();
					}
					// The stored scene is loaded once and its name cleared, so a later fade does
					// not load it again.
					if (sceneName != null)
					{
						SceneManager.LoadScene(sceneName);
						sceneName = null;
					}
					yield break;
				}

				yield return null;
			}
		}

		private void Prepare()
		{
			// Stopping the previous loop keeps a single coroutine changing alpha.
			if (loopCoroutine != null)
			{
				StopCoroutine(loopCoroutine);
				loopCoroutine = null;
			}
			finalSceneCompleted = false;
			active = true;

		}

		/// <param name="pFadeCompletedAction"></param>
		public void StartScenePlay(System.Action pFadeCompletedAction = null)
		{
			StartScenePlay(fadeSpeed, pFadeCompletedAction);
		}

		public void StartScenePlay(float pFadeSpeed, System.Action pFadeCompletedAction = null)
		{
			// Alpha restarts at fully black only when no fade is active; otherwise the fade
			// continues from the current opacity.
			if (!active)
			{
				alpha = 1;
			}

			fadeType = EFadeType.startScene;
			Prepare();
			loopCoroutine = StartCoroutine(Loop(pFadeSpeed, pFadeCompletedAction));

		}
		/// <summary>
		/// V pUseTimeScale se meni, zevkde se meni loop, kdyz se pocita 1 - time.
		/// </summary>
		/// <param name="pFadeSpeed"></param>
		/// <param name="pUseTimeScale"></param>
		/// <param name="pFadeCompletedAction"></param>
		public void StartScenePlay(float pFadeSpeed, bool pUseTimeScale, System.Action pFadeCompletedAction = null)
		{
			if (!active)
			{
				alpha = 1;
			}

			fadeType = EFadeType.startScene;
			Prepare();
			loopCoroutine = StartCoroutine(Loop(pFadeSpeed, pFadeCompletedAction, pUseTimesSale:pUseTimeScale));
		}

		/// <param name="pFadeCompletedAction"></param>
		public void StartSceneEnd(System.Action pFadeCompletedAction = null)
		{
			StartSceneEnd(fadeSpeed, pFadeCompletedAction);
		}

		public void StartSceneEnd(float pFadeSpeed, System.Action pFadeCompletedAction = null)
		{
			if (active)
			{
				alpha = 0;
			}

			fadeType = EFadeType.endScene;
			Prepare();
			loopCoroutine = StartCoroutine(Loop(pFadeSpeed, pFadeCompletedAction));
		}

		public void StartSceneNewChapter(System.Action pFadeCompletedAction = null, System.Action pActionChapterOne = null)
		{
			StartSceneNewChapter(fadeSpeed, pFadeCompletedAction, pActionChapterOne);

		}

		public void StartSceneNewChapter(float pFadeSpeed, System.Action pFadeCompletedAction = null, System.Action pActionChapterOne = null)
		{
			if (!active)
			{
				alpha = 1;
			}

			fadeType = EFadeType.newChapter;
			chapterProcess = 0;
			Prepare();
			loopCoroutine = StartCoroutine(Loop(pFadeSpeed, pFadeCompletedAction, pActionChapterOne));
		}

		/// <summary>
		/// Stays true after a fade finishes, until the next Start call or Reset.
		/// </summary>
		public bool IsCompleted()
		{
			if (finalSceneCompleted)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Must be set before the current fade completes; a fade of any type loads it on
		/// completion.
		/// </summary>
		public void LoadSceneInEnd(string pSceneName)
		{
			sceneName = pSceneName;
		}

		public void Reset()
		{
			active = false;
			finalSceneCompleted = false;
			sceneName = null;
			alpha = 1.0f;
			chapterProcess = 0;
		}



	}
}
