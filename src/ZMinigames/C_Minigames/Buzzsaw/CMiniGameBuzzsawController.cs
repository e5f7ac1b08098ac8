/*
 * Runs a timing minigame: a needle rotates on the UI, and the player presses a button while it
 * lies in a green arc placed at random on a circle. InitializeMiniGame scales speed and arc size
 * by the number of games already played. The base class's timer then calls DelayedStart, which
 * places the arc and starts the looping wheel sound. A press wins only if the needle angle is
 * inside the arc, and EndGame stops the sound and freezes the needle.
 */
using SolvoTix;
using InfimaGames.LowPolyShooterPack;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
public class CMiniGameBuzzsawController : CMiniGameControllerBase
{
	
	[SerializeField] private RectTransform indicator;
	[SerializeField] private Image greenZone;
	
	private float speedIndicator;
	private float angleOfGreenZone;
	private float actualIdicatorAngle;
	private int greenZoneAngleOffset;
	private AudioSource wheelLoop;

	public CMiniGameBuzzsawController()
	{
	}

	public override void Update()
	{
		// Advances whether or not isActive is set; EndGame stops the motion by zeroing the speed.
		this.actualIdicatorAngle = this.actualIdicatorAngle + this.speedIndicator * CSingleton<CTimer>.Instance.deltaTime;
		this.indicator.rotation = Quaternion.Euler(0f, 0f, this.actualIdicatorAngle);
	}

	public override void InitializeMiniGame(CEnemyBase pEnemy, CConfigMiniGameBase miniGameConfig)
	{
		CConfigBuzzsawMiniGame configBuzzsawMiniGame = (CConfigBuzzsawMiniGame)miniGameConfig;

		// A lost game sets gameResult false in the base class, so no later buzzsaw game starts
		// here.
		if (!this.gameResult)
		{
			return;
		}
		float timeToAnimT = CSingleton<CGameController>.Instance.playerController.LookAt(pEnemy.transform.position, 0.5f);
		this.enemy = pEnemy;
		
		// Both values grow linearly with games already played. For example, speed 100 with
		// increment 50 on the third game (gameCount 2) gives 200. Speed is then clamped to
		// 20..720, and the arc never drops below 5 degrees.
		this.speedIndicator = configBuzzsawMiniGame.speed + (float)this.gameCount * configBuzzsawMiniGame.speedIncrement;
		this.angleOfGreenZone = configBuzzsawMiniGame.angle + (float)this.gameCount * configBuzzsawMiniGame.angleIncrement;
		this.speedIndicator = Mathf.Clamp(this.speedIndicator, 20f, 720f);
		this.angleOfGreenZone = Mathf.Max(5f, this.angleOfGreenZone);
		this.pushBackForce = configBuzzsawMiniGame.pushBackForce;
		this.gameCount++;
		
		this.Timer(new System.Action(this.DelayedStart), timeToAnimT, true);
	}

	public void button_Press()
	{
		if (!this.isActive)
		{
			return;
		}
		this.EndGame(this.IsBuzzsawInGreenZone());
		CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MiniGameBouzzsawButton, false);
		
	}

	protected override void DelayedStart()
	{
		base.DelayedStart();
		this.SetGreenZoneAngle();
		this.wheelLoop = CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MiniGameBouzzsawWheelLoop, true);
	}

	private void SetGreenZoneAngle()
	{
		this.greenZone.fillAmount = this.angleOfGreenZone / 360f;
		int num = Random.Range(0, 4);
		this.greenZone.fillOrigin = num;
		switch (num)
		{
		case 0:
			this.greenZoneAngleOffset = 180;
			return;
		case 1:
			this.greenZoneAngleOffset = 270;
			return;
		case 2:
			this.greenZoneAngleOffset = 0;
			return;
		case 3:
			this.greenZoneAngleOffset = 90;
			return;
		default:
			return;
		}
	}
	protected override void EndGame(bool pWin)
	{
		if (CScriptableSingleton<CConfigDebug>.Instance.dontEndGame)
		{
			Debug.Log("dontEndGame is active!");
			return;
		}
		if (this.wheelLoop != null)
		{
			this.wheelLoop.Stop();
		}
		this.speedIndicator = 0f;
		base.EndGame(pWin);
	}

	private bool IsBuzzsawInGreenZone()
	{
		float z = this.indicator.rotation.eulerAngles.z;
		// The arc covers [offset - angle, offset], e.g. offset 0 and angle 30 give -30..0.
		float num = (float)this.greenZoneAngleOffset - this.angleOfGreenZone;
		float max = (float)this.greenZoneAngleOffset;
		return this.IsAngleBetween(num, max, z);
	}

	private bool IsAngleBetween(float pMin, float pMax, float pTargetAngle)
	{
		// A negative lower bound wraps past zero, so -30..0 is tested as 330..360 or 0..0,
		// matching eulerAngles.z, which lies in 0..360.
		if (pMin < 0f)
		{
			return this.IsAngleBetween(pMin + 360f, 360f, pTargetAngle) || this.IsAngleBetween(0f, pMax, pTargetAngle);
		}
		return pMin <= pTargetAngle && pTargetAngle <= pMax;
	}
}
}
