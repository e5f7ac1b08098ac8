/*
 * Provides the shared lifecycle for UI minigames played against an enemy. A subclass's
 * InitializeMiniGame schedules DelayedStart, which takes input from the player, shows the content
 * (setting isActive), sets the game time scale to 0, resets the countdown, and starts it when a
 * time label exists. EndGame reports the result to the enemy and fades in a win or lose icon on
 * unscaled time. When that tween completes, the enemy is pushed back on a win, or the manager
 * marks the minigame done on a loss. ReturnToNormalGame then restores controls and time scale and
 * hides the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using InfimaGames.LowPolyShooterPack;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
public abstract class CMiniGameControllerBase : CExtendedMonoBehaviour
{
	[Tooltip("MiniGame enum type.")]
	[SerializeField] public EMiniGameType miniGameType;
	[Space(10f)]
	[SerializeField] protected GameObject miniGameContent;
	[Tooltip("Komponenty, které mají po konci hry zmizet.")]
	[SerializeField] private List<Image> imagesToFade;
	[Tooltip("Texty, které mají po konci hry zmizet.")]
	[SerializeField] private List<Text> textsToFade;
	[SerializeField] protected CProgressBar progressBar;
	[SerializeField] protected RectTransform bound;
	[SerializeField] protected RectTransform hintHand;
	protected bool hintHandShown;
	[SerializeField] protected Text time;
	protected int timeToComplete;
	protected int timeToCompleteRemaining;
	[Tooltip("Nápis po výhře.")]
	[SerializeField] private Image winIcon;
	[Tooltip("Nápis po prohře.")]
	[SerializeField] private Image lostIcon;
	protected int gameCount;
	private bool gameEnded;
	protected float pushBackForce = 500f;
	protected CEnemyBase enemy;
	public bool gameResult = true;
	protected bool isActive;

	protected CMiniGameControllerBase()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public abstract void InitializeMiniGame(CEnemyBase pEnemy, CConfigMiniGameBase miniGameConfig);

	public virtual void EnableContent(bool enableContent)
	{
		// Alpha is forced back to 1 because FadeOutContent leaves these elements transparent after
		// the previous game.
		miniGameContent.SetActive(enableContent);
		this.isActive = enableContent;
		
		foreach (Image x in this.imagesToFade)
		{
			Color color = x.color;
			x.color = new Color(color.r, color.g, color.b, 1f);
		}

		foreach (Text x2 in this.textsToFade)
		{
			Color color2 = x2.color;
			x2.color = new Color(color2.r, color2.g, color2.b, 1f);
		}
	}

	protected virtual void EndGame(bool pResult)
	{
		if (CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
		{
			Debug.Log("dontEndGame is active!");
			return;
		}
		
		this.enemy.OnEndMiniGame(pResult);
		// Set before the result tweens so that SecondTick does not also end the game as a loss
		// when it reaches zero.
		this.gameEnded = true;
		if (pResult)
		{
			this.WinGame();
		}
		else
		{
			this.LoseGame();
		}
		this.FadeOutContent();
	}

	private void FadeOutContent(float pTime = 1f)
	{
		foreach (Image image in this.imagesToFade)
		{
			// Ignores time scale so the fade still runs while DelayedStart's zero game time scale
			// is in force.
			LeanTween.alpha(image.rectTransform, 0f, pTime).setIgnoreTimeScale(true);
		}
		foreach (Text text in this.textsToFade)
		{
			LeanTween.alpha(text.rectTransform, 0f, pTime).setIgnoreTimeScale(true);
		}
	}

	protected virtual void WinGame()
	{
		Debug.Log("WIN");
		this.winIcon.gameObject.SetActive(true);
		Color color = this.winIcon.color;
		// Starts transparent so the 1.5 s tween fades it in; AfterGameWin runs only when that
		// tween completes.
		this.winIcon.color = new Color(color.r, color.g, color.b, 0f);
		isActive = false;
		LeanTween.alpha(this.winIcon.rectTransform, 1f, 1.5f).setOnComplete(new Action(this.AfterGameWin)).setIgnoreTimeScale(true);
	}

	private void AfterGameWin()
	{
		this.PushEnemy();
		this.ReturnToNormalGame();
		this.enemy.OnAfterMiniGameWin();
	}

	protected virtual void LoseGame()
	{
		// Clearing gameResult makes subclass InitializeMiniGame return early, so after a loss this
		// controller never starts again.
		this.gameResult = false;
		this.isActive = false;
		this.lostIcon.gameObject.SetActive(true);
		Color color = this.lostIcon.color;
		this.lostIcon.color = new Color(color.r, color.g, color.b, 0f);
		LeanTween.alpha(this.lostIcon.rectTransform, 1f, 1.5f).setOnComplete(new Action(this.AfterGameLose)).setIgnoreTimeScale(true);
	}

	private void AfterGameLose()
	{
		CSingleton<CGameController>.Instance.miniGamesManager.SetMinigameDone();
		this.ReturnToNormalGame();
		this.enemy.OnAfterMiniGameLose();
	}

	protected virtual void ResetGame()
	{
		this.timeToCompleteRemaining = this.timeToComplete;
		this.gameEnded = false;
		if (this.progressBar != null)
		{
			this.progressBar.UpdateProgressBar(100f);
		}
	}

	protected virtual void ReturnToNormalGame()
	{
		// While the game is paused, the return is retried every second for as long as the object
		// stays active. An inactive object only has its content hidden.
		if (!CSingleton<CGameController>.Instance.isGamePaused)
		{
			this.ResetGame();
			
			CSingleton<CGameController>.Instance.playerController.EnableTouchController(true);
			CSingleton<CGameController>.Instance.playerController.weaponController.EnableController(true, true, false, false, false);
			CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.SetCursorLock(true);
			CSingleton<CGameController>.Instance.SetGameTimeScale(1f);
			
			this.EnableContent(false);
			this.gameObject.SetActive(false);
			return;
		}
		if (this.gameObject.activeSelf)
		{
			this.Timer(new Action(this.ReturnToNormalGame), 1f, false);
			return;
		}
		Debug.LogError("Minigame object is not active!");
		this.EnableContent(false);
	}

	private void PushEnemy()
	{
		// Pushes along the player-to-enemy direction, scaled by pushBackForce (500 unless a
		// subclass takes it from config).
		Vector3 normalized = (this.enemy.transform.position - CSingleton<CGameController>.Instance.playerController.transform.position).normalized;
		this.enemy.damageHandler.PushBody(normalized * this.pushBackForce, false);
	}

	protected virtual void ShowHintHand()
	{
		// Only the first game shows the hint hand; every later call hides it, because
		// hintHandShown is not reset by this class.
		if (this.hintHandShown)
		{
			this.hintHand.gameObject.SetActive(false);
			return;
		}
		this.hintHand.gameObject.SetActive(true);
		this.hintHandShown = true;
	}

	protected virtual void DelayedStart()
	{
		CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);
		CSingleton<CGameController>.Instance.playerController.weaponController.EnableController(false, true, false, false, false);
		CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.SetCursorLock(false);
		this.EnableContent(true);
		CSingleton<CGameController>.Instance.SetGameTimeScale(0f);
		if (this.hintHand != null)
		{
			ShowHintHand();
		}
		this.winIcon.gameObject.SetActive(false);
		this.lostIcon.gameObject.SetActive(false);
		this.ResetGame();
		if (this.time != null)
		{
			base.StartCoroutine(this.SecondTick());
			base.StartCoroutine(this.WaitForRealTime(1f));
		}
	}

	protected virtual IEnumerator SecondTick()
	{
		// Decrements before waiting, so the label updates at once: with 65 seconds left it shows
		// 1:04 immediately, then moves one step per real second. Paused time still waits but does
		// not count down.
		while (this.timeToCompleteRemaining > 0)
		{
			if (!CSingleton<CGameController>.Instance.isGamePaused)
			{
				int num = this.timeToCompleteRemaining - 1;
				this.timeToCompleteRemaining = num;
				TimeSpan timeSpan = new TimeSpan(0, 0, 0, num);
				string text = string.Empty;
				if (timeSpan.Seconds < 10)
				{
					text = "0";
				}
				this.time.text = string.Concat(new object[]
				{
					timeSpan.Minutes,
					":",
					text,
					timeSpan.Seconds
				});
			}
			yield return base.StartCoroutine(this.WaitForRealTime(1f));
		}
		// Reaching zero loses the game only if it has not already ended and its content is still
		// shown.
		if (!this.gameEnded && this.miniGameContent.activeSelf)
		{
			if (!CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
			{
				this.EndGame(false);
			}
			else
			{
				Debug.Log("dontEndGame is on");
			}
		}
		yield break;
	}

	protected virtual IEnumerator WaitForRealTime(float delay)
	{
		while (true)
		{
			// Uses realtimeSinceStartup because scaled-time waits would not advance while time
			// scale is 0; the outer loop runs only once.
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
		yield break;
	}
}
}
