/*
 * Mole rat enemy that digs out on activation. It plays a dig sound, faces a random whole-degree
 * yaw from 0 to 359, pulses the Intro bool for 0.2 s, places a pooled rat hole for three seconds
 * and halves animator speed. Animation events later restore normal speed and set activityStart to
 * the current time, overriding the three-second delay set here.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CEnemyMoleRat : CEnemyBase
	{
		protected override void OnAfterActivateAction()
		{
			CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MoleRatDig, false);
			base.transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
			animatorController.SetAnimatorBool(ECharAnims.Intro, true);
			this.Timer(delegate
			{
				animatorController.SetAnimatorBool(ECharAnims.Intro, false);
			}, 0.2f);
			float digDuration = 3f;
			activityStart = Time.time + digDuration;
			GameObject ratHole = CSingleton<CZombieKiller>.Instance.poolManager.ExtraMapObjects.Get<CExtraMapObjectId>(CExtraMapObjectId.RatHole).gameObject;
			ratHole.transform.position = base.transform.position;
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.ExtraMapObjects, ratHole, 3f);
			animatorController.animator.speed = 0.5f;
		}

		public void animation_EndDigout()
		{
			animatorController.animator.speed = 1f;
		}

		public void animation_Endintro()
		{
			activityStart = Time.time;
		}
	}
}
