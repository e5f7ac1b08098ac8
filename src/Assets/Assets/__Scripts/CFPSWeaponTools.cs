/*
 * Drives a first-person melee tool. When the weapon controller reports Attacking and attackRate
 * seconds have passed, Update casts a hit ray, applies damage, force and sound to whatever it
 * hits, then plays one of three attack animations at random with a matching sound. Afterwards the
 * weapon returns the controller to Idle unless the config repeats the attack while the button is
 * held. InitWeaponConfig must run first, because every other member reads its config.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	[RequireComponent(typeof(Animator))]

	public class CFPSWeaponTools : CFPSWeaponBase
	{		
		#region Instance variables and constants
		/// <summary>
		/// Assigned only when InitWeaponConfig receives a tools config; until then Update skips its
		/// logic because weaponInitialized stays false.
		/// </summary>
		private CConfigPlayerWeaponTools configWeapon;	

		private float weaponSpread;
		private float weaponSpreadLevel;

		//Animations
		[Tooltip("Povinne! Reference to attack 1 animation clip")]
		[SerializeField()]
		AnimationClip attackAnimationClip1;

		[Tooltip("Povinne! Reference to attack 2 animation clip")]
		[SerializeField()]
		AnimationClip attackAnimationClip2;

		[Tooltip("Povinne! Reference to attack 3 animation clip")]
		[SerializeField()]
		AnimationClip attackAnimationClip3;

		bool checkLogErrorSingletonCGame;
		bool checkLogErrorPlayerController;
		bool checkLogErrorWeaponController;

		/// <summary>
		/// Returns the configured damage whether or not progressiveDamage is set.
		/// </summary>
		private int WeaponDamage{
			get {
				if (progressiveDamage) {                   
					return configWeapon.damage ;
				}
				return configWeapon.damage;
			}
		}
		#endregion Instance variables and constants

		#region Unity methods
		/// <summary>
		/// The hit happens in the same frame as the animation start, so damage does not wait for
		/// any animation event.
		/// </summary>
		void Update()
		{
			if (!weaponInitialized || !weaponSwitchedOn)
				return;
			
			if ((WeaponController.State == EWeaponState.Attacking) && (Time.time > nextAttack)){
				SetAnimatorToDefault();
				nextAttack = Time.time + configWeapon.attackRate;
				Attack();
				ActionAfterAttack();
			}
		}

		#endregion Unity methods

		#region Public methods
		public override void ActivateWeapon(bool pActivated)
		{
			if (pActivated)
			{
				gameObject.SetActive(true);
				SetInitialCrosshair();
			}else{
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Any other config type only logs an error and leaves the weapon uninitialized.
		/// </summary>
		public override void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig)
		{
			if (weaponConfig is CConfigPlayerWeaponTools)
			{
				configWeapon = (CConfigPlayerWeaponTools)weaponConfig;
				InitialCheck();

				progressiveDamage = configWeapon.progressiveDamage;
			    weaponIsShopItem = configWeapon.isShopItem;
				weaponSwitchedOn = true;
				weaponInitialized = true;
			}else{
				CDebug.LogError("CFPSWeaponTools -> InitWeaponConfig failed-> config is not CConfigPlayerWeaponTools");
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

		public override void OnGameEnd(bool playerSurvived)
		{
			if (playerSurvived)
			{
				SetAnimatorToDefault();
				animator.Play("Idle", -1, 0f);
			}else{
				weaponSwitchedOn = false;

				SetAnimatorToDefault();
				animator.Play("Death", -1, 0f);
			}
		}

		public override bool SetAiming(bool pState)
		{
			return false;
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// With a visible crosshair, the type is enabled first and then its spread, pulse speeds
		/// and maximal recoil are set from the config.
		/// </summary>
		protected override void SetInitialCrosshair()
		{ 
			if (configWeapon.crosshair == ECrosshairType.NONE)
			{
				WeaponController.enabledCrosshair = false;
				CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
			}else{
				WeaponController.enabledCrosshair = true;
				CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(true);
				CSingleton<CGameController>.Instance.hud.crosshair.EnableCrosshair((int)configWeapon.crosshair);
				CSingleton<CGameController>.Instance.hud.crosshair.SetMinimumSpread(weaponSpread / (configWeapon.visualRecoilCoefficient + configWeapon.visualRecoilCoefficient/crosshairSpread));
				actualCrosshairSpread = weaponSpread + CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(0.0f);
				CSingleton<CGameController>.Instance.hud.crosshair.SetDecreaseSpeed(configWeapon.decreasePulseSpeed + weaponSpreadLevel * configWeapon.AddDecreasePulseSpeed);
				CSingleton<CGameController>.Instance.hud.crosshair.SetIncreaseSpeed(configWeapon.increasePulseSpeed);
				CSingleton<CGameController>.Instance.hud.crosshair.SetMaximalRecoil(configWeapon.maximalRecoil);
			}
		}

		private void InitialCheck()
		{
			CAssert.IsAssigned(attackAnimationClip1);
			CAssert.IsAssigned(attackAnimationClip2);
			CAssert.IsAssigned(attackAnimationClip3);		
		}

		private void SetAnimatorToDefault(){
			animator.speed = 1.0f;
		}
			
		///UpdateAttacking()
		private void Attack()
		{
			AttackWithRaycast();
			EffectsOfAttack();
		}

		/// <summary>
		/// The ray starts at the camera's viewport centre and runs along the tool's forward axis,
		/// up to weaponRange.
		/// </summary>
		private void AttackWithRaycast()
		{			
			Vector3 toolRaycastStart= CSingleton<CGameController>.Instance.fpsCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
			Vector3 toolForwardVector = transform.forward;
			Quaternion toolRaycastRot = Quaternion.LookRotation(toolForwardVector);

			RaycastHit hitInfo;
			Vector3 lineEnd = toolRaycastRot * Vector3.forward;
			if (Physics.Raycast(toolRaycastStart, lineEnd, out hitInfo, configWeapon.weaponRange)) {
				CPartialDamageHandler partialObject = hitInfo.collider.GetComponent<CPartialDamageHandler>();
				Rigidbody bodyObject = hitInfo.collider.GetComponent<Rigidbody>();
				CHittableObject hittableObject = hitInfo.collider.GetComponent<CHittableObject>();
				CHitMaterialSound hitMaterialSound = hitInfo.collider.GetComponent<CHitMaterialSound>();

				// A plain rigidbody is pushed against the surface normal, except when it sits on
				// layer 10 or carries a partial-damage handler.
				if (bodyObject != null && bodyObject.gameObject.layer != 10 && partialObject == null)
					bodyObject.AddForce(-hitInfo.normal * configWeapon.hitForceItems);  

				// A partial-damage handler receives the hit point first and then the damage, with
				// the reversed ray direction and hitForce. A hittable object and a material sound
				// on the same collider are handled as well.
				if (partialObject != null) {
					partialObject.HitPosition(hitInfo.point);
					partialObject.RecievePartialDamage(WeaponDamage, -lineEnd.normalized, configWeapon.hitForce, true);
				}
				if (hittableObject != null)
					hittableObject.RecieveHit(WeaponDamage);
				
				if (hitMaterialSound != null)
					hitMaterialSound.PlayHitSound();
			}
		}

		private void ActionAfterAttack()
		{
			if(! configWeapon.repeatOnHold) SetIdle();
		}

		private void SetIdle(){
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle);
		}

		/// <summary>
		/// The crosshair pulse result plus the damage becomes the new actual spread.
		/// </summary>
		private void EffectsOfAttack() {
			if (configWeapon.crosshair != ECrosshairType.NONE)
				actualCrosshairSpread = CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(configWeapon.crosshairPulse) + WeaponDamage;

			// The integer overload of Random.Range excludes 3, so only cases 0 to 2 occur.
			int randomAnimation = Random.Range(0, 3);
			float toolMeleeAttackSoundsLength = 0;

			switch (randomAnimation)
			{
			case 0:
				animator.Play("Attack 1", -1, 0f);
				// The animator speed is the inverse of the clip length times its coefficient. For
				// example, a 0.5 s clip with a coefficient of 1 gives speed 2; the same product
				// sets the sound length.
				toolMeleeAttackSoundsLength = attackAnimationClip1.length * configWeapon.attack1ClipLengthCoefficient;
				animator.speed = 1 / toolMeleeAttackSoundsLength;
				break;
			case 1:
				animator.Play("Attack 2", -1, 0f);
				toolMeleeAttackSoundsLength = attackAnimationClip2.length * configWeapon.attack2ClipLengthCoefficient;
				animator.speed = 1 / toolMeleeAttackSoundsLength;
				break;
			case 2:
				animator.Play("Attack 3", -1, 0f);
				toolMeleeAttackSoundsLength = attackAnimationClip3.length * configWeapon.attack3ClipLengthCoefficient;
				animator.speed = 1 / toolMeleeAttackSoundsLength;
				break;
			default:
				break;
			}
			CSingleton<CZombieKiller>.Instance.soundManager.PlayMeleeWeaponAttackSound2D(configWeapon.toolMeleeAttackSoundsType, toolMeleeAttackSoundsLength);
		}

		void OnDestroy()
		{
		}

		#endregion Private methods
	}
}
