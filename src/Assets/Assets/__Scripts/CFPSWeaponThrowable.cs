/*
 * Drives a throwable item held in first-person hands (the thrown object always comes from the
 * grenade pool). While the item is equipped, Update casts a ray from the screen centre each frame,
 * places a target, and draws a curved preview line and aim sphere through renderers borrowed from
 * the player controller. When the weapon controller reports Attacking and the attack interval has
 * passed, a "Throw" animation trigger starts; the animation's events then call animation_OnThrow,
 * which spawns the object and pushes it, and animation_AfterThrow, which hides the hands once
 * stock runs out. InitWeaponConfig must run first: it supplies the config, the rigidbody mass and
 * the shared preview renderers that the other methods use.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	[RequireComponent(typeof(Animator))]

	public class CFPSWeaponThrowable : CFPSWeaponBase
	{
		#region Instance variables and constants
		/// <summary>
		/// Assigned only by InitWeaponConfig when the passed config has the throwable type; almost
		/// every other member reads it, so they need that call first.
		/// </summary>
		private CConfigPlayerWeaponThrowable configWeapon;

		private float weaponSpread;
		private float weaponSpreadLevel;

		//Animations
		[SerializeField]
		private bool useHoldAnim;
		[Tooltip("Povinne! Reference to hold animation clip")]
		[SerializeField()]
		AnimationClip holdAnimationClip;

		[SerializeField]
		private bool useThrowAnim;
		[Tooltip("Povinne! Reference to throw animation clip")]
		[SerializeField()]
		AnimationClip throwAnimationClip;

		[SerializeField]
		private bool useReloadAnim;

		[Tooltip("Povinne! Reference to reload animation clip")]
		[SerializeField()]
		AnimationClip reloadAnimationClip;

		[Tooltip("Povinne! Refference to skinned mesh renderer of weapon")]
		[SerializeField()]
		SkinnedMeshRenderer meshRendererWeapon;

		[Tooltip("Povinne! Refference to skinned mesh renderer of player hands")]
		[SerializeField()]
		SkinnedMeshRenderer meshRendererHands;

		//Throw region variables
		private const float PI = Mathf.PI;
		[Header("Throw Region")]
		private LineRenderer throwLineRenderer;
		private MeshRenderer throwSphereMeshRenderer;
		private int numPoints = 50;
		/// <summary>
		/// Sized to match numPoints (50); DrawQuadraticCurve fills every slot each frame and hands
		/// the whole array to the line renderer.
		/// </summary>
		private Vector3[] bezierCurvePointsPositions = new Vector3[50]; //Array of all points of curved line

		private Vector3 initialThrowPosition; //Position of the thrown spawnpoint
		private Vector3 apexPointPosition; //Point of "top" of the curved line
		private Vector3 targetPosition; //Position of the target point that you throw
		/// <summary>
		/// Recomputed each frame in CheckThrowDestinationWithRaycast; it sets both the apex height
		/// and the launch velocity.
		/// </summary>
		private float timeToTarget; //Time that it take to project to reach target position
		private float grenadeThrowVectorTuneCoeff = 50.0f; //Tune for adding additional "force" to grenade
		private float apexCoeff = 2.7f; //Tune to adjust the apex position
		private float additionalThrowTime = 0.0f; //Tune for finer control over the linetrajectory
		/// <summary>
		/// Set by ActivateWeapon and cleared at game end; while true, Update keeps recomputing the
		/// target and preview line.
		/// </summary>
		private bool enabledCurvedLRenderer = false;

		//Spawn point for throwables
		[Header("Spawn points")]
		[Tooltip("Povinne! Place from where object will be thrown")]
		[SerializeField()]
		Transform thrownSpawnpoint;

		//Trajectory 
		private bool trajectoryAcquired = false;

		/// <summary>
		/// Only a shop-item grenade with progressive damage gets the current map's grenade
		/// multiplier; for example, a multiplier of 2 and a base damage of 40 give 80, and every
		/// other case returns the base damage.
		/// </summary>
		private int WeaponDamage{
			get {
				if (progressiveDamage && weaponIsShopItem && configWeapon.shopItemID == EShopItemID.Grenade) {
					return CSingleton<CGameController>.Instance.levelController.GetMapInfoForCurrentMap().grenadeDamageMultiplier * configWeapon.damage;
				}
				return configWeapon.damage;
			}
		}

		//rigidbody
		private float mass;
		#endregion Instance variables and constants

		#region Unity methods
		/// <summary>
		/// Nothing runs until InitWeaponConfig has finished and the weapon is switched on. The
		/// preview is refreshed every frame, and an attack fires at most once per attackRate
		/// seconds while the controller stays in Attacking.
		/// </summary>
		void Update()
		{
			if (!weaponInitialized || !weaponSwitchedOn)
				return;
			
			if (enabledCurvedLRenderer) CheckThrowDestinationWithRaycast();

			if ((WeaponController.State == EWeaponState.Attacking) && (Time.time > nextAttack)){
				SetAnimatorToDefault();
				nextAttack = Time.time + configWeapon.attackRate;
				Attack();
			}
		}

		#endregion Unity methods

		#region Public methods
		/// <summary>
		/// Turning the weapon off also hides the preview line and sphere; they belong to the player
		/// controller rather than this object, so deactivating the GameObject alone would leave
		/// them visible.
		/// </summary>
		public override void ActivateWeapon(bool pActivated)
		{
			if (pActivated)
			{
				gameObject.SetActive(true);
				SetInitialCrosshair();
				enabledCurvedLRenderer = true;
			}else{
				gameObject.SetActive(false);
				enabledCurvedLRenderer = false;

				throwSphereMeshRenderer.enabled = false;
				throwLineRenderer.enabled = false;
				trajectoryAcquired = false;
			}
		}

		//Called from animation
		public void animation_OnThrow(){ 
			// Runs from an animation event at the release frame: spawn and launch first, then
			// spend one item, so the count read next already reflects this throw.
			Throw();
			DecreaseNumberOfItems();

			if (weaponIsShopItem) {
				int numberOfRemainingObjects = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(configWeapon.shopItemID).count;

				if (numberOfRemainingObjects == 0) {
					meshRendererHands.enabled = false;
					meshRendererWeapon.enabled = false;
				}
			}

			if (! configWeapon.repeatOnHold) SetIdle();
		}

		/// <summary>
		/// A second animation event after the throw. When no items are left, it hides the hands and
		/// weapon and tells the quick bar to act on EShopItemID.None.
		/// </summary>
		public void animation_AfterThrow(){
			if (weaponIsShopItem) {
				int numberOfRemainingObjects = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(configWeapon.shopItemID).count;

				if (numberOfRemainingObjects == 0) {
					meshRendererHands.enabled = false;
					meshRendererWeapon.enabled = false;
					CSingleton<CGameController>.Instance.hud.gameQuickBar.TryPlayActionOfButtonWithID(EShopItemID.None);
				}
			}
		}

		/// <summary>
		/// Any other config type only logs an error and leaves the weapon uninitialized, so Update
		/// never runs its logic. The preview renderers are fetched here, so ActivateWeapon and
		/// OnGameEnd rely on this call having happened.
		/// </summary>
		public override void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig)
		{
			if (weaponConfig is CConfigPlayerWeaponThrowable)
			{
				configWeapon = (CConfigPlayerWeaponThrowable)weaponConfig;
				InitialCheck();

				progressiveDamage = configWeapon.progressiveDamage;
				weaponIsShopItem = configWeapon.isShopItem;

				mass = configWeapon.throwableItemRigidbody.mass;
					
				throwLineRenderer = CSingleton<CGameController>.Instance.playerController.lineRenderer;
				throwSphereMeshRenderer = CSingleton<CGameController>.Instance.playerController.throwableAimSphere.GetComponent<MeshRenderer>();
				throwLineRenderer.positionCount = numPoints;

				weaponSwitchedOn = true;
				weaponInitialized = true;
			}else{
				CDebug.LogError("CFPSWeaponThrowable -> InitWeaponConfig failed-> config is not CConfigPlayerWeaponThrowable");
			}
		}

		public override void OnIdleActions()
		{
			// not used
		}


		public override bool CanReload()
		{
			return false;
		}
			
		public override void StartReload()
		{
			// not used
		}
			
		public override void CheckHudForWeaponType()
		{
			CSingleton<CGameController>.Instance.hud.AdjustHudForWeaponType(configWeapon.WeaponType, weaponIsShopItem);
		}

		public override void DoSwitchOn()
		{
			weaponSwitchedOn = true;

			SetAnimatorToDefault();
			animator.Play("Draw", -1, 0f);
			CheckHudForWeaponType();
		}

		public override void DoSwitchOff()
		{
			weaponSwitchedOn = false;

			SetAnimatorToDefault();
			animator.Play("SwitchOff", -1, 0f);
		}



		/// <summary>
		/// Both outcomes switch off the preview and hide the shared renderers. Only death also
		/// switches the weapon off, which stops Update.
		/// </summary>
		public override void OnGameEnd(bool playerSurvived)
		{
			if (playerSurvived)
			{
				SetAnimatorToDefault();
				animator.Play("Idle", -1, 0f);

				enabledCurvedLRenderer = false;

				throwLineRenderer.enabled = false;
				throwSphereMeshRenderer.enabled = false;
			}else{
				weaponSwitchedOn = false;

				SetAnimatorToDefault();
				animator.Play("Death", -1, 0f);

				enabledCurvedLRenderer = false;

				throwLineRenderer.enabled = false;
				throwSphereMeshRenderer.enabled = false;
			}
		}

		public override bool SetAiming(bool pState)
		{
			return false; 
		}
			
		#endregion Public methods

		#region Private methods

		protected override void SetInitialCrosshair()
			{ 
			if (configWeapon.crosshair == ECrosshairType.NONE){
					WeaponController.enabledCrosshair = false;
					CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
				}else{
					WeaponController.enabledCrosshair = true;
					CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(true);
			}
		}

		private void InitialCheck()
		{
			CAssert.IsAssigned(thrownSpawnpoint);
			CAssert.IsAssigned(meshRendererHands);
			CAssert.IsAssigned(meshRendererWeapon);

			if (useHoldAnim)
				CAssert.IsAssigned(holdAnimationClip);	
			if (useThrowAnim)
				CAssert.IsAssigned(throwAnimationClip);				
			if (useReloadAnim)
				CAssert.IsAssigned(reloadAnimationClip);			
		}


		/// <summary>
		/// The stored stock is spent only when the debug infinite-ammo flag is off, but the
		/// quick-bar button is refreshed in both cases.
		/// </summary>
		private void DecreaseNumberOfItems() {
			if (weaponIsShopItem && configWeapon.shopItemID != EShopItemID.None) {
				if (!CScriptableSingleton<CConfigDebug>.Instance.infinityAmmo) {
					CSingleton<CZombieKiller>.Instance.ShopItemDataManager.UseShopItem(configWeapon.shopItemID);
				}
				CSingleton<CGameController>.Instance.hud.gameQuickBar.TryRefreshButtonWithID(configWeapon.shopItemID);
			}
		}

		/// <summary>
		/// Takes an object from the throwable pool, places it at the spawn point with a random
		/// rotation and, for a shop-item grenade, passes it the damage and explosion settings.
		/// </summary>
		private void Throw(){
			CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.ThrowItem);

			GameObject objectThrow = CSingleton<CZombieKiller>.Instance.poolManager.Throwables.Get<CThrowablePoolId>(CThrowablePoolId.GRENADE).gameObject;

			objectThrow.transform.position = thrownSpawnpoint.position;
			objectThrow.transform.rotation = Random.rotation;

			if (weaponIsShopItem && configWeapon.shopItemID == EShopItemID.Grenade) {
				objectThrow.GetComponent<CGrenade>().InitializeGrenade(WeaponDamage, configWeapon.groundContactExplosionTime, configWeapon.hitForce, configWeapon.hitForceItems);
			}

			// The object is activated before AddForce so the force lands on an active rigidbody.
			objectThrow.SetActive(true);

			Vector3 finalVectorOfObjectThrown = GetThrowVectorWithForce();
			objectThrow.GetComponent<Rigidbody>().AddForce(finalVectorOfObjectThrown);
		}

		private void SetIdle() {
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle);
		}

		private void SetAnimatorToDefault(){
			animator.speed = 1.0f;
		}

		private void Attack(){
			EffectsOfAttack();
		}

		private void EffectsOfAttack(){
			animator.SetTrigger("Throw");
				
			// Scales the animator so the hold, throw and reload clips together last one
			// attackRate. For example, clips of 0.5, 0.7 and 0.8 s make 2.0 s; with an attackRate
			// of 1.0 s the speed becomes 2. Missing clips count as 0, and when all are missing the
			// speed stays at 1.
			float clipsLength = (holdAnimationClip != null ? holdAnimationClip.length : 0f) + (throwAnimationClip != null ? throwAnimationClip.length : 0f) + (reloadAnimationClip != null ? reloadAnimationClip.length : 0f);
			if (clipsLength > 0f)
				animator.speed = 1.0f * (clipsLength / (configWeapon.attackRate));
		}


		void OnDestroy()
		{
			
		}

		#endregion Private methods
		#region Math methods

		/// <summary>
		/// The ray starts at the camera's viewport centre but points along this weapon's forward
		/// axis, limited to weaponRange.
		/// </summary>
		void CheckThrowDestinationWithRaycast()  
		{
			if (!weaponInitialized)
				return;

			initialThrowPosition = thrownSpawnpoint.position; //Initial position where throwable is thrown from

			Vector3 throwableRaycastStart= CSingleton<CGameController>.Instance.fpsCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
			Vector3 throwableForwardVector = transform.forward;
			Quaternion throwableRaycastRot = Quaternion.LookRotation(throwableForwardVector);

			RaycastHit hitInfo;
			Vector3 lineEnd = throwableRaycastRot * Vector3.forward;

			//Raycast
			if (Physics.Raycast(throwableRaycastStart, lineEnd, out hitInfo, configWeapon.weaponRange)) {
				targetPosition = hitInfo.point;
			}else{
				// On a miss, the target is the far end of the ray with its height forced to 0.
				Vector3 farTarget = throwableRaycastStart + lineEnd * configWeapon.weaponRange;
				targetPosition = new Vector3(farTarget.x, 0, farTarget.z);
					}

			// The apex uses timeToTarget before it is recomputed two lines below, so it takes the
			// value from the previous frame (0 on the very first one).
			CalculateApexPoint();
			CalculateAdditionalThrowTime();

			// Flight time grows with distance at 15 units per second, plus the pitch-based extra.
			// For example, 30 units with no extra gives 2 s.
			timeToTarget = Vector3.Distance(initialThrowPosition, targetPosition) / (15) + additionalThrowTime;

			DrawQuadraticCurve();
			trajectoryAcquired = true;

			//Enable line renderer
			if (enabledCurvedLRenderer && !throwLineRenderer.enabled) {
				throwLineRenderer.enabled = true;
				throwSphereMeshRenderer.enabled = true;
			}

			//Visualize target position
			throwSphereMeshRenderer.gameObject.transform.position = targetPosition;
		}

		//Method for adjustment of trajectory during aiming
		void CalculateAdditionalThrowTime()  
		{
			// localEulerAngles reports the pitch in the range 0 to 360; only angles strictly
			// between 270 and 340 get an extra time.
			float firstPersonCharacterXRotation = CSingleton<CGameController>.Instance.playerController.GetFirstPersonCharacterTransform().localEulerAngles.x;

			if (firstPersonCharacterXRotation < 270) { //Looking down
				additionalThrowTime = 0.0f;
			}else if (firstPersonCharacterXRotation > 340) { //Looking up
				additionalThrowTime = 0.0f;
			}else{ //Looking straight + little bit down
				// Passes the 340 to 270 angle range and the 0 to 4 second range to the helper.
				additionalThrowTime = CUtilsZK.ScaleValueToNewRange(340, 270, 0.0f, 4.0f, firstPersonCharacterXRotation);
			}
		}
			
		private float Degrees(float radians)
		{
			return radians / (2 * PI) * 360;
		}

		//Unused -> degrees to radians
		private float Radians(float degrees)
		{
			return degrees / 360.0f * 2.0f * PI;
		}


		void CalculateTrueApexPoint()
		{
			Vector3 newTop = new Vector3();

			var startVector = GetThrowVectorWithForce();

			var procVector = targetPosition - initialThrowPosition;

			var vector1 = startVector.x * procVector.x + startVector.y * procVector.y+ startVector.z * procVector.z;       
			var divisor = Mathf.Sqrt(Mathf.Pow(startVector.x, 2) + Mathf.Pow(startVector.y, 2) + Mathf.Pow(startVector.z, 2));
			var divisor2 = Mathf.Sqrt(Mathf.Pow(procVector.x, 2) + Mathf.Pow(procVector.y, 2) + Mathf.Pow(procVector.z, 2));
		
			var divisor1 = vector1 / (divisor * divisor2);
			var radians = Mathf.Acos (divisor1);
			var degrees = Degrees (radians);

			Debug.Log (degrees);     

			var distanceTotalDistance = Mathf.Sqrt(Mathf.Pow(targetPosition.x - initialThrowPosition.x, 2) + Mathf.Pow(targetPosition.y - initialThrowPosition.y, 2) + Mathf.Pow(targetPosition.z - initialThrowPosition.z, 2));
		
			apexPointPosition = newTop;
		}

		/// <summary>
		/// Each coordinate is divided by apexCoeff rather than averaged. For example, a start
		/// height of 1.5, a target height of 0 and a timeToTarget of 2 give (1.5 + 0/5) / 2.7 * 2 *
		/// 4 ≈ 4.44 for the height.
		/// </summary>
		void CalculateApexPoint() //Calculate "top" point of curved line
		{
			Vector3 newTop = new Vector3();
			newTop.x = (initialThrowPosition.x + targetPosition.x) / apexCoeff;
			float ynew = ( initialThrowPosition.y + targetPosition.y /5) / apexCoeff;
			newTop.y = ynew * timeToTarget * 4; 
			newTop.z = (initialThrowPosition.z + targetPosition.z) / apexCoeff;

			apexPointPosition = newTop;
		}

		/// <summary>
		/// Standard quadratic Bezier: (1-t)²·p0 + 2(1-t)t·p1 + t²·p2. At t=0 it returns p0 and at
		/// t=1 it returns p2; the control point p1 pulls the curve towards it without being
		/// reached.
		/// </summary>
		Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
		{
			float u = 1 - t;
			float tt = t * t;
			float uu = u * u;
			Vector3 p = uu * p0;
			p += 2 * u * t * p1;
			p += tt * p2;
			return p;
		}
			
		/// <summary>
		/// t runs from 1/50 up to 1, so the last slot lands exactly on the target; slot 0 is then
		/// overwritten with the start so the line begins at the hand. The preview is shaped by the
		/// apex point, while the actual launch comes separately from GetThrowVector.
		/// </summary>
		void DrawQuadraticCurve()
		{
			for (int i = 1; i < numPoints + 1; i++)
			{
				float t = i / (float)numPoints;				
				bezierCurvePointsPositions[i - 1] = CalculateQuadraticBezierPoint(t, initialThrowPosition, apexPointPosition, targetPosition);
			}

			bezierCurvePointsPositions[0] = initialThrowPosition;
			throwLineRenderer.SetPositions(bezierCurvePointsPositions);

		}

		/// <summary>
		/// With AddForce's default Force mode, a force F over one fixed step dt changes velocity by
		/// F·dt/mass. Multiplying by mass therefore cancels the mass, and at a 0.02 s fixed step
		/// the factor 50 makes the body reach the computed launch velocity.
		/// </summary>
		Vector3 GetThrowVectorWithForce() {
			return GetThrowVector(initialThrowPosition, targetPosition, timeToTarget) * grenadeThrowVectorTuneCoeff * mass;;	
		}

		Vector3 GetThrowVector(Vector3 pOrigin, Vector3 pTarget, float pTimeToTarget)
		{
			// calculate vectors            
			Vector3 toTarget = pTarget - pOrigin;
			Vector3 toTargetXZ = toTarget;
			toTargetXZ.y = 0;

			// calculate xz and y
			float y = toTarget.y;
			float xz = toTargetXZ.magnitude;

			// calculate starting speeds for xz and y
			// y = v0 * t + 1/2 * g * t^2 =>  v0 = ( y - 0.5 * g * t^2 ) / t
			float t = pTimeToTarget;
			// Solves y = v0·t − ½g·t² for the vertical speed, and the horizontal speed is
			// distance/time. For example, a rise of 2, a horizontal distance of 10 and a time of 1
			// s give v0y = 2 + 4.905 = 6.905 and v0xz = 10.
			float v0y = y / t + 0.5f * Physics.gravity.magnitude * t;
			float v0xz = xz / t;

			// create result vector for calculated starting speeds
			Vector3 result = toTargetXZ.normalized;        
			result *= v0xz;  // get direction * speed to get velocity
			result.y = v0y;

			return result;
		}

		#endregion Math methods
	}
}
