using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Wraps one Animator. Each tweened float parameter and layer has its own child GameObject as
	/// its LeanTween target, so cancelling one parameter's tween leaves the others running.
	/// </summary>
	public class CEnemyAnimatorController
	{
		#region pom
		/// <summary>
		/// Animator reference.
		/// </summary>
		public Animator animator;

		/// <summary>
		/// MonoBehaviour used for timers.
		/// </summary>
		private MonoBehaviour go;

		/// <summary>
		/// Enemy reference.
		/// </summary>
		private CEnemyBase es;

		#region debug
		/// <summary>
		/// Lean-tween GroupObjects for animator variables.
		/// </summary>
		private GameObject
		go_State,
		go_Alive,
		go_Attack_type,
		go_Attack_special,
		go_Hit_x,
		go_Hit_y,

		/// <summary>
		/// Lean-tween GroupObjects for animator layers.
		/// </summary>
		go_Layer_state,
		go_Layer_movement,
		go_Layer_attack,
		go_Layer_hit;
		#endregion

		/// <summary>
		/// If true, you can call SetFloat/SetBool/SetInteger.
		/// <br>If false, animator will get finished.</br>
		/// </summary>
		public bool canAnimate = true;
		#endregion

		public CEnemyAnimatorController (Animator pAnimator, MonoBehaviour pMonoBehaviour, Transform pLeanTweenCarrier)
		{
			animator = pAnimator;
			go = pMonoBehaviour;
			// May be null when the MonoBehaviour has no CEnemyBase. GetAnimatorGO(string) then
			// uses its other name table.
			es = pMonoBehaviour.GetComponent<CEnemyBase>();

			// The tween carriers are parented under pLeanTweenCarrier, so they follow that
			// transform's lifetime.
			go_State = new GameObject ("go_State");
			go_State.transform.parent = pLeanTweenCarrier;
			go_Alive = new GameObject ("go_Alive");
			go_Alive.transform.parent = pLeanTweenCarrier;
			go_Attack_type = new GameObject ("go_Attack_type");
			go_Attack_type.transform.parent = pLeanTweenCarrier;
			go_Attack_special = new GameObject ("go_Attack_special");
			go_Attack_special.transform.parent = pLeanTweenCarrier;
			go_Hit_x = new GameObject ("go_Hit_x");
			go_Hit_x.transform.parent = pLeanTweenCarrier;
			go_Hit_y = new GameObject ("go_Hit_y");
			go_Hit_y.transform.parent = pLeanTweenCarrier;
			go_Layer_state = new GameObject ("go_Layer_state");
			go_Layer_state.transform.parent = pLeanTweenCarrier;
			go_Layer_movement = new GameObject ("go_Layer_movement");
			go_Layer_movement.transform.parent = pLeanTweenCarrier;
			go_Layer_attack = new GameObject ("go_Layer_attack");
			go_Layer_attack.transform.parent = pLeanTweenCarrier;
			go_Layer_hit = new GameObject ("go_Layer_hit");
			go_Layer_hit.transform.parent = pLeanTweenCarrier;
		}

		/// <summary>
		/// Checks if animator has all needed variables assigned before playing. If not, animator will be disabled.
		/// </summary>
		/// <returns></returns>
		public bool IsAssigned ()
		{
			return es != null
				&& go != null
				&& animator != null
				&& go_State != null
				&& go_Alive != null
				&& go_Attack_special != null
				&& go_Attack_type != null
				&& go_Hit_x != null
				&& go_Hit_y != null
				&& go_Layer_attack != null
				&& go_Layer_hit != null
				&& go_Layer_movement != null
				&& go_Layer_state != null;
		}

		/// <summary>
		/// Animator wrapper.
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		/// <param name="pValue">Value to set.</param>
		/// <param name="pDelay">(optional) Delay of setting, in seconds.</param>
		public void SetAnimatorBool (string pName, bool pValue, float pDelay = 0)
		{
			if (!animator.enabled)
			{
				return;
			}

			// Delays under 0.01 s either way count as immediate. Delayed calls come back with
			// delay 0, so the enabled check runs again when the timer fires.
			if (Mathf.Abs (pDelay) < 0.01f)
			{
				animator.SetBool(pName, pValue);
			}
			else
			{
				go.Timer (() => SetAnimatorBool (pName, pValue, 0), pDelay);
			}
		}

		/// <summary>
		/// Animator wrapper.
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		/// <param name="pValue">Value to set.</param>
		public void SetAnimatorInteger (string pName, int pValue)
		{
			animator.SetInteger (pName, pValue);
		}

		/// <summary>
		/// Animator wrapper.
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		public float GetAnimatorFloat (string pName)
		{
			return animator.GetFloat (pName);
		}

		/// <summary>
		/// Animator wrapper.
		/// </summary>
		/// <param name="pLayerIndex">Index of layer to get.</param>
		public float GetAnimatorLayerWeight (int pLayerIndex)
		{
			if (!animator.enabled)
			{
				return 0;
			}
			return animator.GetLayerWeight (pLayerIndex);
		}

		/// <summary>
		/// Animator wrapper. Tween one parameter.
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		/// <param name="pValue">Value to set.</param>
		/// <param name="pTime">(optional) Tweening time.</param>
		public void SetAnimatorFloat (string pName, float pValue, float pTime = 0.5f)
		{
			if (!animator.enabled)
			{
				return;
			}
			if (!canAnimate)
			{
				return;
			}

			float origVal = animator.GetFloat (pName);

			// Changes under 0.1 are ignored. For example, 0.95 to 1 does nothing, and a tween
			// already running on this parameter is not cancelled.
			if (Mathf.Abs (origVal - pValue) < 0.1f)
			{
				return;
			}
			
			GameObject targetGO = GetAnimatorGO (pName);
			// Cancelled before the instant set as well. Otherwise an older tween would overwrite
			// the new value on its next update.
			LeanTween.cancel (targetGO);

			if (pTime == 0)
			{
				SetFloat (pName, pValue);
				return;
			}

			// Every tween step adds to es.leanTweenCalls, which feeds the per-second debug rate.
			LeanTween.value (targetGO, origVal, pValue, pTime).setOnUpdate ((float val) => {
				SetFloat (pName, val);
				if (es != null)
				{
					es.leanTweenCalls++;
				}
			});
		}

		/// <summary>
		/// Animator wrapper. Tween one layer.
		/// </summary>
		/// <param name="pLayerIndex">Index of layer.</param>
		/// <param name="pValue">Value to set.</param>
		/// <param name="pTime">(optional) Tweening time.</param>
		public void SetAnimatorLayer (int pLayerIndex, float pValue, float pTime = 0.5f)
		{
			if (!animator.enabled)
			{
				return;
			}

			float origVal = animator.GetLayerWeight (pLayerIndex);
			// Uses the same 0.1 tolerance as SetAnimatorFloat.
			if (IsLayerWeightSame (pLayerIndex, pValue))
			{
				return;
			}

			if (pTime == 0)
			{
				animator.SetLayerWeight (pLayerIndex, pValue);
				return;
			}

			GameObject targetGO = GetAnimatorGO (pLayerIndex);
			LeanTween.cancel (targetGO);
			
			LeanTween.value (targetGO, origVal, pValue, pTime).setOnUpdate ((float val) => {
				// The direction is fixed from the start value. Each step can only move the weight
				// further that way, e.g. a rising tween never lowers a weight that is already
				// higher.
				SetLayerWeight (pLayerIndex, val, val > origVal);
			});
		}

		/// <summary>
		/// Just animator wrapper. Placed to core to have the same behaviour as other methods..
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		/// <param name="pValue">Value to set.</param>
		public void SetFloat (string pName, float pValue)
		{
			// Writes are skipped while the owning object is inactive.
			if (!this.go.gameObject.activeSelf)
			{
				return;
			}
			animator.SetFloat (pName, pValue);
		}

		/// <summary>
		/// Initial animator values. Used mostly when returning enemy to pool.
		/// </summary>
		/// <param name="pStart">(True) starts animator, (False) keeps animator disabled.</param>
		public void ResetAnimatorValues (bool pStart)
		{
			if (!animator.enabled)
			{
				return;
			}
			//Animator layers - (index, value)
			SetAnimatorLayer (2, 0, 0); //move
			// Layer indices match GetAnimatorGO(int): 2 move, 3 attack, 4 hit. Time 0 applies each
			// value at once.
			SetAnimatorLayer (3, 1, 0); //attack
			SetAnimatorLayer (4, 1, 0); //hit

			//Animator parameters - (name, value)
			SetAnimatorBool ("Getup", false, 0);
			SetAnimatorBool ("Attack", false, 0);
			SetAnimatorBool ("Dead", false, 0);
			SetAnimatorBool ("Fall", false, 0);
			SetAnimatorBool ("Hit", false, 0);
			SetAnimatorBool ("Intro", false, 0);
			// Set before the float resets because SetAnimatorFloat returns early when canAnimate
			// is false.
			canAnimate = true;
			SetAnimatorFloat ("State", 1, 0);
			SetAnimatorFloat ("Alive", 1, 0);
			SetAnimatorFloat ("Attack_type", 0, 0);
			SetAnimatorFloat ("Hit_x", 0, 0);
			SetAnimatorFloat ("Hit_y", 0, 0);

			SetFloat ("MoveSpeed", es.movementSpeedMultiplier);

			canAnimate = true;

			// Runs after the resets so that no tween left running can overwrite the reset values.
			StopAllAnimations ();

			if (!es.isBoss)
			{
				// Rebind returns the animator to its default state; bosses keep theirs.
				animator.Rebind ();
			}

			// Enabled last because every setter above returns early on a disabled animator.
			animator.enabled = pStart;
		}

		/// <summary>
		/// Stops all animation.
		/// </summary>
		public void StopAllAnimations ()
		{
			LeanTween.cancel (go_State);
			LeanTween.cancel (go_Alive);
			LeanTween.cancel (go_Attack_type);
			LeanTween.cancel (go_Attack_special);
			LeanTween.cancel (go_Hit_x);
			LeanTween.cancel (go_Hit_y);
			LeanTween.cancel (go_Layer_state);
			LeanTween.cancel (go_Layer_movement);
			LeanTween.cancel (go_Layer_attack);
			LeanTween.cancel (go_Layer_hit);
		}
		
		#region private
		/// <summary>
		/// Returns GroupObject for parameter name.
		/// </summary>
		/// <param name="pName">Parameter name.</param>
		private GameObject GetAnimatorGO (string pName)
		{
			if (es != null)
			{
				switch (pName)
				{
				case "State":         return go_State;
				case "Alive":         return go_Alive;
				case "Attack_type":   return go_Attack_type;
				case "Attack_special":return go_Attack_special;
				case "Hit_x":         return go_Hit_x;
				case "Hit_y":         return go_Hit_y;
				}
				
				Debug.LogError ("no GO for " + pName + " found!");
				// An unknown name falls back to the enemy object itself, so cancelling it also
				// cancels any other tween on that object.
				return es.gameObject;
			}
			else
			{
				// Without an enemy, a separate name set is used: ReactX and ReactY share the hit
				// carriers, and unknown names fall back to go_State.
				switch (pName)
				{
				case "State":         return go_State;
				case "ReactX":         return go_Hit_x;
				case "ReactY":         return go_Hit_y;
				}
				
				Debug.LogError ("no spectator GO for " + pName + " found!");
				return go_State;
			}
		}

		/// <summary>
		/// Returns GroupObject for layer index.
		/// </summary>
		/// <param name="pLayerIndex">Layer index.</param>
		private GameObject GetAnimatorGO (int pLayerIndex)
		{
			// Only layers 1 to 4 have their own carrier; any other index falls back to the enemy
			// object.
			switch (pLayerIndex)
			{
			case 1: return go_Layer_state;
			case 2: return go_Layer_movement;
			case 3: return go_Layer_attack;
			case 4: return go_Layer_hit;
			}

			Debug.LogError ("no GO for " + pLayerIndex + " found!");
			return es.gameObject;
		}

		/// <summary>
		/// SetLayerWeight wrapper.
		/// </summary>
		/// <param name="pLayerIndex">Layer index.</param>
		/// <param name="pValue">Value to set.</param>
		/// <param name="pIncrease">If the value changes bubble or not.</param>
		private void SetLayerWeight (int pLayerIndex, float pValue, bool pIncrease)
		{
			if (es != null)
			{
				es.leanTweenCalls++;
			}
			float weight = animator.GetLayerWeight (pLayerIndex);
			// Writes only if this step still moves the weight in the tween's direction.
			if (pValue > weight == pIncrease)
			{
				animator.SetLayerWeight (pLayerIndex, pValue);
			}
		}

		/// <summary>
		/// Checks if value to set is different enough.
		/// </summary>
		private bool IsLayerWeightSame(int pLayerIndex, float pValue, float pTolerance = 0.1f)
		{
			float origVal = animator.GetLayerWeight (pLayerIndex);
			// True when within tolerance, e.g. weight 0.95 and value 1 counts as the same.
			return (Mathf.Abs (origVal - pValue) < pTolerance);
		}
		#endregion
	}
}
