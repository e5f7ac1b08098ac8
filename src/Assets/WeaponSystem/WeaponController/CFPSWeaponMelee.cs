/*
 * Runs a melee weapon driven by the controller's state. While the controller is in Attacking,
 * Update starts a swing every attackRate seconds by playing one of three random attack clips, sped
 * up or slowed so each clip lasts one attackRate. An animation event calls animation_Attack, which
 * casts a ray from the centre of the camera view, applies damage, force and hit sound to what it
 * hits, then returns the controller to Idle unless repeatOnHold is set. The weapon cannot reload
 * or aim. InitWeaponConfig must receive a melee config before Update does anything.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    [RequireComponent(typeof(Animator))]
    public class CFPSWeaponMelee : CFPSWeaponBase
    {
        #region PRIVATE MEMBERS
        /// <summary>
        /// Set only by InitWeaponConfig. When the config is of another type it stays null and
        /// weaponInitialized stays false, so Update does nothing.
        /// </summary>
        private CConfigPlayerWeaponMelee configWeapon;
        private float weaponSpread;
        private float weaponSpreadLevel;
        [Tooltip("Povinne! Reference to attack 1 animation clip")] [SerializeField] private AnimationClip attackAnimationClip1;
        [SerializeField] [Tooltip("Povinne! Reference to attack 2 animation clip")] private AnimationClip attackAnimationClip2;
        [Tooltip("Povinne! Reference to attack 3 animation clip")] [SerializeField] private AnimationClip attackAnimationClip3;
        private bool checkLogErrorSingletonCGame = false;
        private bool checkLogErrorPlayerController = false;
        private bool checkLogErrorWeaponController = false;
        #endregion
        #region PROPERTIES
        private int WeaponDamage
        {
            get
            {
                // A shop item with progressive damage multiplies the base damage by the current
                // map's multiplier. For example, multiplier 2 and damage 15 give 30.
                if (progressiveDamage && weaponIsShopItem)//len melee moze mat progressive damage, shop item multiplikuje
                    return CSingleton<CGameController>.Instance.levelController.GetMapInfoForCurrentMap().meleeShopDamageMultiplier * configWeapon.damage;
                else
                    return configWeapon.damage;
            }
        }

        #endregion
        #region UNITY FLOW METHODS
        private void Update()
        {
            if (!weaponInitialized)
                return;

            if (!weaponSwitchedOn)
                return;

            // Starts at most one swing per attackRate. For example, with attackRate 0.8 s, a swing
            // at 10.0 s blocks the next until after 10.8 s while the state stays Attacking.
            if (WeaponController.State == EWeaponState.Attacking && Time.time > nextAttack)
            {
                // Resets the speed before EffectsOfAttack sets a new one for the chosen clip.
                SetAnimatorToDefault();
                nextAttack = Time.time + configWeapon.attackRate;
                Attack();
            }
        }
        #endregion
        #region PUBLIC METHODS
        public override void ActivateWeapon(bool pActivated)
        {
            if (pActivated)
            {
                gameObject.SetActive(true);
                // The crosshair is set up on activation because each weapon brings its own
                // crosshair config.
                SetInitialCrosshair();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        //volane z eventu v animacii
        public void animation_Attack()
        {
            AttackWithRaycast();
            ActionAfterAttack();
        }
        /// <summary>
        /// Inits the weapon config.
        /// </summary>
        /// <param name="weaponConfig">Weapon config.</param>
        public override void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig)
        {
            if (weaponConfig is CConfigPlayerWeaponMelee)
            {
                this.configWeapon = (CConfigPlayerWeaponMelee)weaponConfig;
                InitialCheck();
                progressiveDamage = configWeapon.progressiveDamage;
                weaponIsShopItem = configWeapon.isShopItem;
                // Marked switched on at init so the first weapon can attack without a DoSwitchOn
                // call.
                weaponSwitchedOn = true;
                weaponInitialized = true;
            }
            else
            {
                CDebug.LogError("CFPSWeaponMelee -> InitWeaponConfig failed-> config is not CConfigPlayerWeaponMelee");
            }
        }

        public override void OnIdleActions()
        {
            //C_DO NOTHING
        }
        public override bool CanReload()
        {
            // Always false, so the controller's canReload fails and Reloading requests are
            // rejected.
            return false;
        }
        public override void StartReload()
        {
            //C_DO NOTHING
        }
        public override void CheckHudForWeaponType()
        {
            CSingleton<CGameController>.Instance.hud.AdjustHudForWeaponType(this.configWeapon.WeaponType, weaponIsShopItem);//zmenit podla state - melee a ostatne a potom shop item na BuyWeaponButton
        }
        public override void DoSwitchOn()
        {
            weaponSwitchedOn = true;
            SetAnimatorToDefault();
            animator.Play("Draw", -1, 0.0f);
            //nastav ukazatel
            CheckHudForWeaponType();
        }
        public override void DoSwitchOff()
        {
            // Clearing this flag makes Update stop starting attacks during the switch-off
            // animation.
            weaponSwitchedOn = false;
            SetAnimatorToDefault();
            animator.Play("SwitchOff", -1, 0.0f);
        }
        public override void OnGameEnd(bool playerSurvived)
        {
            if (playerSurvived)
            {
                SetAnimatorToDefault();
                animator.Play("Idle", -1, 0.0f);
            }
            else
            {
                // Only on death is the weapon switched off, so no further swings start. A survivor
                // stays on in Idle.
                weaponSwitchedOn = false;
                SetAnimatorToDefault();
                animator.Play("Death", -1, 0.0f);
            }
        }
        public override bool SetAiming(bool pState)
        {
            // Always false, so the controller's IsAiming never becomes true with this weapon.
            return false;
        }
        #endregion
        #region PRIVATE METHODS
        protected override void SetInitialCrosshair()
        {
            if (configWeapon.crosshair == ECrosshairType.None)
            {
                WeaponController.enabledCrosshair = false;
                CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
            }
            else
            {
                WeaponController.enabledCrosshair = true;
                CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(true);
                CSingleton<CGameController>.Instance.hud.crosshair.EnableCrosshair((int)this.configWeapon.crosshair);
                // Minimum spread is weaponSpread / (k + k / crosshairSpread), where k is the
                // visual recoil coefficient. For example, 4 / (2 + 2 / 1) = 1.
                CSingleton<CGameController>.Instance.hud.crosshair.SetMinimumSpread(weaponSpread / (configWeapon.visualRecoilCoefficient + (configWeapon.visualRecoilCoefficient / this.crosshairSpread)));
                actualCrosshairSpread = weaponSpread + CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(0); //nastavim na minimum;
                // The decrease speed grows linearly with the spread level. For example, base 3 +
                // level 2 × 0.5 = 4.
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
        private void SetAnimatorToDefault()
        {
            animator.speed = 1.0f;
        }
        private void Attack()
        {
            EffectsOfAttack();
        }
        private void AttackWithRaycast()
        {
            // Counts every swing's hit check. SuccesfullHits below counts only hits on a partial
            // damage handler.
            CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.Hits++;
            // Viewport (0.5, 0.5) is the centre of the camera view, and z 0 places the origin at
            // the camera itself.
            Vector3 rayPosition = CSingleton<CGameController>.Instance.fpsCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
            Vector3 target = transform.forward;
            Quaternion rotation = Quaternion.LookRotation(target);
            // The rotation is built from the weapon's forward vector, so this equals the weapon's
            // forward direction.
            Vector3 directionRotatedByPlayerCamAndRecoil = rotation * Vector3.forward;
            RaycastHit fpsRayHit;
            if (Physics.Raycast(rayPosition, directionRotatedByPlayerCamAndRecoil, out fpsRayHit, configWeapon.weaponRange))
            {
                CPartialDamageHandler partHDamageHandler = fpsRayHit.collider.GetComponent<CPartialDamageHandler>();
                Rigidbody rb = fpsRayHit.collider.GetComponent<Rigidbody>();
                //Na hit zombiaka je CHittableObject
                CHittableObject breakable = fpsRayHit.collider.GetComponent<CHittableObject>();
                CHitMaterialSound material = fpsRayHit.collider.GetComponent<CHitMaterialSound>();
                // Loose rigidbodies are pushed into the surface they were hit on. Objects on layer
                // 10 and damageable body parts are left to their own handling.
                if (rb != null && rb.gameObject.layer != 10 && partHDamageHandler == null)
                {
                    rb.AddForce(-fpsRayHit.normal * configWeapon.hitForceItems);
                }
                if (partHDamageHandler != null)
                {
                    CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.SuccesfullHits++;
                    if (configWeapon.WeaponID == EWeaponId.Pitchfork || configWeapon.WeaponID == EWeaponId.PitchforkPro)
                    {
                        CSingleton<CZombieKiller>.Instance.googlePlayServices.UnlockAchievement("YOUR_ACHIEVEMENT_ID");//Outrageous killer-hazový vidly
                    }
                    partHDamageHandler.HitPosition(fpsRayHit.point);
                    // Passes WeaponDamage and the ray direction reversed.
                    partHDamageHandler.RecievePartialDamage(WeaponDamage, -directionRotatedByPlayerCamAndRecoil.normalized, configWeapon.hitForce, true, true, 1);
                }
                if (breakable != null)
                {
                    breakable.RecieveHit(WeaponDamage, default(Vector3), 0f);
                }
                if (material != null)
                {
                    material.PlayHitSound();
                }
            }
        }
        private void EffectsOfAttack()
        {
            if (configWeapon.crosshair != ECrosshairType.None)
            {
                actualCrosshairSpread = WeaponDamage + CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(configWeapon.crosshairPulse);
            }
            // The integer overload excludes its upper bound, so this yields 0, 1 or 2 and the
            // default branch is never hit.
            int random = UnityEngine.Random.Range(0, 3);
            switch (random)
            {
                case 0:
                    animator.Play("Attack 1", -1, 0.0f);
                    // The speed works out to clip length / attackRate. For example, a 1.2 s clip
                    // with attackRate 0.6 plays at speed 2 and ends as the next swing becomes
                    // possible.
                    animator.speed = 1.0f / configWeapon.attackRate * attackAnimationClip1.length;
                    break;
                case 1:
                    animator.Play("Attack 2", -1, 0.0f);
                    animator.speed = 1.0f / configWeapon.attackRate * attackAnimationClip2.length;
                    break;
                case 2:
                    animator.Play("Attack 3", -1, 0.0f);
                    animator.speed = 1.0f / configWeapon.attackRate * attackAnimationClip3.length;
                    break;
                default:
                    break;
            }
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMeleeWeaponAttackSound2D(this.configWeapon.meleeAttackSoundsType, configWeapon.attackRate * attackAnimationClip1.length);
        }
        private void ActionAfterAttack()
        {
            // Without repeat-on-hold, a single swing returns the controller to Idle. With it, the
            // state stays Attacking and Update keeps swinging.
            if (!configWeapon.repeatOnHold)
                SetIdle();
        }
        private void SetIdle()
        {
            // This call is not forced, so it is ignored while the controller is disabled.
            CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle);
        }
        private void OnDestroy()
        {

        }
        #endregion
    }
}
