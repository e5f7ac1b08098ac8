/*
 * Runs a swipe minigame: the player must make a set number of swipes across a circle before the
 * countdown runs out. InitializeMiniGame scales the time limit and swipe count with games played.
 * It also builds a fresh CSwipeController whose radius is the distance from bound to circle. While
 * the game is active, Update polls that controller for touch swipes, and each swipe lowers the
 * progress bar until the last one wins.
 */
using System;
using SolvoTix;
using InfimaGames.LowPolyShooterPack;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
public class CMiniGameSwipeController : CMiniGameControllerBase
{
	[SerializeField] private RectTransform swipeIndicator;

	private int swipesRemaining = 1;
	private int swipesNeeded;
	
	private CSwipeController swipeController;

	[SerializeField] private RectTransform circle;
	[SerializeField] private RectTransform swipeStart;
	[SerializeField] private RectTransform swipeEnd;
	[SerializeField] private RectTransform track;

	public CMiniGameSwipeController()
	{
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();

		if (!this.isActive) return;

		// Passes false, so only touch input is read, never the mouse.
		if (this.swipeController != null && this.swipeController.RegisterSwipe(false))
		{
			this.RecordSwipe();
		}
	}

	public override void InitializeMiniGame(CEnemyBase pEnemy, CConfigMiniGameBase miniGameConfig)
	{
		CConfigSwipeMiniGame configSwipeMiniGame = (CConfigSwipeMiniGame)miniGameConfig;

		if (!this.gameResult)
		{
			return;
		}
		float timeToAnimT = CSingleton<CGameController>.Instance.playerController.LookAt(pEnemy.transform.position, 0.5f);
		this.enemy = pEnemy;
		
		// For example, timeToComplete 20 with increment 5 on the second game (gameCount 1) gives
		// 25 seconds.
		this.timeToComplete = configSwipeMiniGame.timeToComplete + this.gameCount * configSwipeMiniGame.timeToCompleteIncrement;
		this.swipesNeeded = configSwipeMiniGame.swipesNeeded + this.gameCount * configSwipeMiniGame.swipesNeededIncrement;
		this.pushBackForce = configSwipeMiniGame.pushBackForce;
		
		this.swipeIndicator.gameObject.SetActive(false);

		this.gameCount++;

		this.swipeController = new CSwipeController(Vector2.Distance(this.bound.position, this.circle.position), this.swipeIndicator, this.progressBar,  this.circle, this.swipeStart, this.swipeEnd, this.track);

		this.Timer(new System.Action(this.DelayedStart), timeToAnimT, true);
	}

	protected override void WinGame()
	{
		if (CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
		{
			Debug.Log("dontEndGame is on");
			return;
		}
		
		base.WinGame();
		CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MiniGameSwipePush, false);
	}

	protected override void ResetGame()
	{
		base.ResetGame();
		this.swipesRemaining = this.swipesNeeded;
	}

	private void RecordSwipe()
	{
		this.swipesRemaining--;
		// The bar shows the share of swipes still needed. With 4 needed it goes 75, 50, 25, then
		// 0, which ends the game as a win.
		float num = this.swipesRemaining * 100f / this.swipesNeeded;
		this.progressBar.UpdateProgressBar(num);
		this.swipeController.DisplaySwipeTrack();
		this.hintHand.gameObject.SetActive(false);
		// The debug dontShowCutScenes flag makes the first swipe win.
		if (num <= 0f || CScriptableSingleton<CConfigDebug>.Instance.dontShowCutScenes)
		{
			if (CScriptableSingleton<CConfigDebug>.Instance.dontShowCutScenes)
			{
				Debug.Log("Win on 1 swipe is active!");
			}
			
			this.EndGame(true);
		}
	}
}
}
