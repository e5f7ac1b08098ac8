using System.Collections;
using SolvoTix;
using UnityEngine;
using UnityEngine.AI;

namespace ZombieKiller
{
	/// <summary>
	/// Drives the NavMeshAgent and animator layer 2 (movement) for one enemy.
	/// </summary>
	public class CEnemyMovementController
	{
		#region pom
		/// <summary>
		/// Enemy reference.
		/// </summary>
		private CEnemyBase es;
		private CEnemyAnimatorController ac;

		/// <summary>
		/// cache - transform of this enemy, so we dont have to take get it over 100x.
		/// </summary>
		private Transform transform;

		/// <summary>
		/// Scene object - player is target of the enemy.
		/// </summary>
		public Transform playerTransform;

		#region navmesh
		/// <summary>
		/// Måže být na prefabu dafaultně disabled, jinak blbne spawnování na správné pozici.
		/// </summary>
		[Tooltip("Musí být na prefabu dafaultně disabled, jinak blbne spawnování na správné pozici.")]
		public NavMeshAgent navMeshAgent;

		/// <summary>
		/// Aktuální alocated movement speed.
		/// </summary>
		[SerializeField]
		public float currentMovingSpeed;

		/// <summary>
		/// Speed while walking.
		/// </summary>
		public float walkSpeed;
		/// <summary>
		/// Speed while crawling.
		/// </summary>
		public float crawlSpeed;
		/// <summary>
		/// Movement speed for navmesh.
		/// </summary>
		public float movingSpeed;
		/// <summary>
		/// distance between navmesh agent's feet and transform pivot
		/// </summary>
		public float baseOffset;
		/// <summary>
		/// radius
		/// </summary>
		public float navmeshRadius;
		#endregion

		/// <summary>
		/// Enemy is moving, or zero at all?
		/// </summary>
		[SerializeField]
		public bool isMoving;

		/// <summary>
		/// Current object the enemy is going to :D.
		/// </summary>
		[Tooltip("Na jaké místo se enemák snaží dostat.")]
		[SerializeField]
		public Transform target;

		private Vector3 lastPosition;

		/// <summary>
		/// Bool checking syth fishy. When target changes (after attack), he wont move. (Problem: enemy is blocked bz the player)
		/// </summary>
		[SerializeField]
		private bool isBlocked;

		#region navmesh constants
		/// <summary>
		/// Low acceleration when starting and very high when stopping, so the agent halts almost at
		/// once.
		/// </summary>
		private const float NAVMESH_ACCELERATION_SPEED = 8f;
		private const float NAVMESH_DECELERATION_SPEED = 380f;
		/// <summary>
		/// Caps the distance used by IsTooClose.
		/// </summary>
		private const int STANDART_ATTACK_RANGE = 5;
		#endregion

		public CWalkPoint currentWalkPoint;
		private float reachMovePointOffset = 5;
		#endregion
		
		public CEnemyMovementController(CEnemyBase pEnemyScript)
		{
			es = pEnemyScript;
			// es.animatorController must be assigned before this constructor runs.
			ac = pEnemyScript.animatorController;
			transform = es.transform;
			playerTransform = CSingleton<CGameController>.Instance.playerController.transform;
			target = playerTransform;
		}

		/// <summary>
		/// Checks if movement controller has all needed variables assigned before spawning the enemy. If not, exception is thrown to log it to console.
		/// </summary>
		/// <returns></returns>
		public bool IsAssigned()
		{
			return es != null
				&& ac != null
				&& navMeshAgent != null
				&& transform != null
				&& playerTransform != null
				&& target != null;
		}

		/// <summary>
		/// Changes target and path for enemy
		/// </summary>
		/// <param name="pTarget"></param>
		/// <param name="pWalkPoint"></param>
		/// <param name="pTargetOffset"></param>
		public void ChangeTarget (Transform pTarget, CWalkPoint pWalkPoint = null, float pTargetOffset = 5)
		{
			if (es.debugActions)
			{
				Debug.Log("target: " + pTarget.gameObject.name + ", pTargetOffset = " + pTargetOffset);
			}

			currentWalkPoint = pWalkPoint;
			target = pTarget;
			
			//always stop 1 unit from target, so enemy will not go inside target
			float pointOffset = Mathf.Min(es.attackRange, pTargetOffset < 1 ? pTargetOffset : pTargetOffset - 1);

			if (es.debugActions)
			{
				Debug.Log ("pointOffset: " + pointOffset);
			}

			// The point is offset along world +z, not along the target's facing.
			Vector3 destination = GetPointInfrontOf (pTarget.position, pointOffset);

			//if enemy set out of navmesh and playerController is hiding in it - get pos on navmesh if point is on navmesh over enemy attackrange on navmesh
			NavMeshHit hit;
			if (NavMesh.SamplePosition(destination, out hit, es.attackRange, NavMesh.AllAreas))
			{
				// The sample replaces the point only when both x and z differ from it.
				if (hit.position.x != destination.x && hit.position.z != destination.z)
				{
					destination = hit.position;
				}
			}

			float distanceToTarget = Vector3.Distance (destination, target.position);
			// HasReachedMovePoint uses this, so reaching the offset destination counts as reaching
			// the target.
			reachMovePointOffset = distanceToTarget + 0.2f;

			// Target and offset are updated even when the agent cannot take the destination.
			if (navMeshAgent.enabled && navMeshAgent.isOnNavMesh)
			{
				navMeshAgent.destination = destination;
			}
			else
			{
				Debug.Log ("not on navmesh");
			}
		}

		/// <summary>
		/// Get random point infront of center, under 90deg angle.
		/// </summary>
		/// <param name="pCenter">player position.</param>
		/// <param name="pDistance">Distance from center.</param>
		private Vector3 GetPointInfrontOf (Vector3 pCenter, float pDistance)
		{
			float offsetX = 0.7f;
			// With pDistance 2, x lands within ±1.4 of the center and z is always 1 further.
			float x = pCenter.x + Random.Range (-offsetX, offsetX) * pDistance;

			float offsetY = 0.5f;
			float z = pCenter.z + pDistance * offsetY;

			return new Vector3(x, 0, z);
		}

		/// <summary>
		/// pAngle is in radians.
		/// </summary>
		private Vector3 GetPointOnCircle (Vector3 pCenter, float pRadius, float pAngle)
		{
			float x = pCenter.x + pRadius * Mathf.Cos (pAngle);
			float z = pCenter.z + pRadius * Mathf.Sin (pAngle);
			
			return new Vector3(x, 0, z);
		}

		/// <summary>
		/// Up/down zombie
		/// </summary>
		/// <param name="pUp">True to get him up.</param>
		/// <param name="pTime">Time to go up.</param>
		public void ChangeState (bool pUp = true, float pTime = 0.5f)
		{
			// Does nothing if already in the requested pose, or if dead with a ragdoll.
			if (es.isStanding == pUp
			    || (!es.isAlive && es.damageHandler.hasRagdoll))
				return;

			es.isChangingState = true;
			es.isStanding = pUp;

			string paramName = pUp ? "Getup" : "Fall";

			SetMovementSpeed (pUp ? walkSpeed : crawlSpeed);

			// Getup/Fall is pulsed: set true, then reset 0.1 s later while State tweens.
			ac.SetAnimatorBool (paramName, true);
			ac.SetAnimatorFloat ("State", pUp ? 1 : 0, pTime);
			ac.SetAnimatorBool (paramName, false, 0.1f);

			//Too short time == too many logs produced -> other weird problems.
			float time = pUp ? 0.8f : 0.3f;

			// isChangingState blocks MoveToPlayer from starting movement for 0.8 s when getting up
			// and 0.3 s when falling.
			es.Timer (()=>es.isChangingState = false, time);
		}

		/// <summary>
		/// Does exactly what it says
		/// </summary>
		public void TurnToPlayer (float pTime = 1f)
		{
			Vector2 myPos = new Vector2 (transform.position.x, transform.position.z);
			Vector2 playerPos = new Vector2 (playerTransform.position.x, playerTransform.position.z);

			float angle2 = Vector2.Angle (playerPos - myPos, new Vector2(1, 0)) + es.rotationOffset;

			// Skips the turn when already within 5 degrees of the target angle.
			if (Mathf.Abs (transform.rotation.eulerAngles.y - (angle2 + 90)) < 5)
			{
				return;
			}

			LeanTween.rotateY (es.gameObject, angle2 + 90, pTime);
		}

		/// <summary>
		/// Movement wrapper. Changes speed in animator and movement in navmesh.
		/// </summary>
		public void MoveToPlayer ()
		{
			// Movement starts only after activityStart has passed; a value of 0 or less never
			// starts it here.
			if (!es.isChangingState
			    && !isMoving
			    && es.activityStart > 0
			    && Time.time > es.activityStart)
			{
				SetMove (1);
			}
			else if (Time.time < es.activityStart && isMoving)
			{
				SetMove (0);
			}
			else if (isMoving && isBlocked)
			{
				SetMove (1);
			}
		}

		/// <summary>
		/// Explicitly destination is set !=  0, not just between 1 and -1.
		/// </summary>
		/// <param name="pValue">Value to set.</param>
		/// <param name="pTime">Time of tween setting.</param>
		public void SetMove (float pValue, float pTime = 0.5f)
		{
			// Does nothing when the requested state already matches isMoving.
			if (!es.isAlive || isMoving == pValue > 0 || es.isStatic)
			{
				return;
			}

			if (!navMeshAgent.isOnNavMesh)
			{
				Debug.LogError ("ERROR - not on navmesh!");
				return;
			}

			//too soon
			if (Time.time < es.activityStart)
			{
				// Forced to stop before activityStart.
				pValue = 0;
			}
			//here it will only resolve moveValue, so i can cancel attack louped animator effect on attack start (-> hes going in the same speed as in idle)
			if (es.lockPosition && pValue > 0)
			{
				//only when having lockPosition=true and gets started to move, he will be forced to stop
				return;
			}
			
			isMoving = pValue > 0;

			if (!navMeshAgent.enabled)
			{
				Debug.Log ("ERROR - navmesh not enabled");
				navMeshAgent.enabled = true;
			}

			// The agent is touched only when its stop state must change.
			if (isMoving != !navMeshAgent.isStopped)
			{
				navMeshAgent.isStopped = !isMoving;
				navMeshAgent.acceleration = isMoving ? NAVMESH_ACCELERATION_SPEED : NAVMESH_DECELERATION_SPEED;
			}

			//Enemy cant move - animator movement layer has to be 0.
			if (isBlocked)
			{
				// While blocked the agent keeps its path, but the movement layer is tweened to 0.
				pValue = 0;
			}

			es.OnMove (pValue);
			ac.SetAnimatorLayer (2, pValue, pTime);
		}

		#region debug

		/// <summary>
		/// check frequency
		/// </summary>
		public IEnumerator CheckIfBlocked ()
		{
			while (true)
			{
				CalculateBlockedStatus ();
				
				int checkFrequency = 1;
				yield return new WaitForSeconds (checkFrequency);
			}
		}
		#endregion

		#region checks
		public float GetDistanceToPlayer ()
		{
			Vector3 myPosition = new Vector3 (transform.position.x, 0, transform.position.z);
			Vector3 playerPosition = new Vector3 (playerTransform.position.x, 0, playerTransform.position.z);

			return Vector3.Distance (myPosition, playerPosition);
		}

		public bool IsInAttackRange ()
		{
			float distance = GetDistanceToPlayer ();
			bool inRange = distance < es.attackRange;

			float attackUnpreparePadding = 1f;

			// Hysteresis: preparation drops only beyond attackRange + 1, e.g. range 3 drops beyond
			// 4.
			if (!inRange && es.isPreparedForAttack && distance > es.attackRange + attackUnpreparePadding)
			{
				ac.SetAnimatorLayer (3, 0);
				es.isPreparedForAttack = false;
			}

			return inRange;
		}

		public bool IsCloseToAttackRange()
		{
			//+ current enemy position
			float distance = Vector3.Distance(transform.position, playerTransform.position);
			//if the distance is less than 1 more than attack range, we are preparing for attack!
			float maxAttackRangeOffset = 1;
			// Uses full 3D distance, unlike GetDistanceToPlayer, which ignores height.
			bool inRange = distance < es.attackRange + maxAttackRangeOffset;

			return inRange;
		}

		public bool HasReachedMovePoint ()
		{
			// Never true while the target is the player.
			if (target.position == playerTransform.position)
			{
				return false;
			}

			Vector2 myPosition = new Vector2 (transform.position.x, transform.position.z);
			Vector2 targetPosition = new Vector2 (target.position.x, target.position.z);
			// For example, an offset of 2.2 gives 2.3 when exact and 3.2 otherwise.
			float targetDist = reachMovePointOffset + (es.reachMovePointExactly ? 0.1f : 1f);
			float distance = Vector2.Distance (myPosition, targetPosition);
			bool inRange = distance < targetDist;

			if (inRange)
			{
				es.HasReachedMovepointAction ();
			}

			return inRange;
		}

		public bool IsEnemyInMyWay ()
		{
			Vector3 dir = playerTransform.position - es.pelvis.transform.position;

			// The ray starts 0.5 units from the pelvis toward the player.
			Vector3 origin = es.pelvis.transform.position + dir.normalized * 0.5f;

			Ray r = new Ray (origin, dir);

			RaycastHit hit;
			if (Physics.Raycast (r, out hit, es.attackRange))
			{
				// Only a hit on layer 10 counts as an enemy in the way.
				return hit.transform.gameObject.layer == 10;
			}
			
			return false;
		}

		public bool IsTooClose()
		{
			//+ current enemy position
			float distance = Vector3.Distance(transform.position, playerTransform.position);
			float closenessOffset = 0.2f;
			float maxCloseness = Mathf.Min(es.attackRange, STANDART_ATTACK_RANGE);
			// For example, attackRange 8 is capped to 5, so the enemy is too close under 4.8.
			bool inRange = distance < maxCloseness - closenessOffset;

			return inRange;
		}
		#endregion

		#region private
		/// <summary>
		/// movement ragdoll fix.
		/// </summary>
		private void CalculateBlockedStatus ()
		{
			// Checked once per second: at speed 2, moving under 0.1 units since the last check
			// means blocked.
			float requriedMovingSpeed = movingSpeed / 20;

			isBlocked = Vector3.Distance (transform.position, lastPosition) < requriedMovingSpeed;

			if (isBlocked)
			{
				if (isMoving)
				{
					SetMove (0);
				}
			}
			else
			{
				// Restores the movement layer when moving but its weight has fallen below 0.3.
				if (isMoving && ac.GetAnimatorLayerWeight (2) < 0.3f)
				{
					es.OnMove (1);
					ac.SetAnimatorLayer (2, 1, 0.5f);
				}
			}

			// While idle, a far-off value makes the next check read as not blocked.
			lastPosition = isMoving ? transform.position : Vector3.one * 1000;
		}

		private void SetMovementSpeed (float pSpeed)
		{
			currentMovingSpeed = pSpeed;
			movingSpeed = pSpeed;
			this.navMeshAgent.speed = pSpeed;
		}
		#endregion

		public override string ToString()
		{
			string str = string.Empty;
			str += es + "\n";
			str += ac + "\n";
			str += navMeshAgent + "\n";
			str += transform + "\n";
			str += playerTransform + "\n";
			str += target + "\n";

			return str;
		}
	}
}
