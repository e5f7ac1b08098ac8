/*
 * Drives a first-person projectile weapon: it fires hitscan rays, ejects pooled casings, plays
 * muzzle effects and animations, and keeps ammo, reload timing and crosshair spread in step with
 * the HUD. InitWeaponConfig must run first, because it stores the projectile config, checks the
 * inspector references, loads ammo and sets the flags that Update checks before doing anything.
 * After that, Update does the frame work: it counts down an active reload and, while the
 * controller is in the Attacking state, runs one attack tick per attackRate. Each tick either
 * fires through Fire, ShootWithRaycast and the effect helpers, or moves the controller into
 * Reloading when the magazine is empty. Per-level damage, ammo, reload time and spread are read
 * from the weapon data manager on every access, not cached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using SolvoTix;

namespace ZombieKiller
{
	[RequireComponent(typeof(Animator))]
	public class CFPSWeaponShooter : CFPSWeaponBase
	{
		/// <summary>
		/// Set only by InitWeaponConfig; almost every method reads it, so none of them may run
		/// before a projectile config has been supplied.
		/// </summary>
		private CConfigPlayerWeaponProjectile	configWeapon						= null;
		/// <summary>
		/// Seconds left in the current reload, counted down in Update; it stays at or below zero
		/// while no reload is running.
		/// </summary>
		private	float							reloadingTime						= 0.0f;
		/// <summary>
		/// Total length of the current reload, kept so the eject and second-sound thresholds can be
		/// worked out as a fraction of it.
		/// </summary>
		private float							reloadingTimeAtStart				= 0.0f;
		/// <summary>
		/// Rounds left in the magazine; CheckAmmo only allows a shot while this is above zero.
		/// </summary>
		private	int								ammoActual							= 0;
		/// <summary>
		/// Magazine capacity that DoReload refills to; for shop items it is the owned item count at
		/// initialisation.
		/// </summary>
		private	int								ammoCartridge						= 0;
		private bool							canGunAim							= false;

		[SerializeField]
		[Tooltip("Nepovinne! If weapon in config cant aim")]
		private SkinnedMeshRenderer				weaponMeshRenderer					= null;
		[SerializeField]
		[Tooltip("Povinne! Should we use force on casing shells")]
		private bool							useForceOnCasingShells				= true;
		[SerializeField]
		[Tooltip("Povinne! Casing force - min")]
		private float							casingForceMix						= 40.0f;
		[SerializeField]
		[Tooltip("Povinne! Casing force - max")]
		private float							casingForceMax						= 55.0f;
		[SerializeField]
		[Tooltip("Povinne! force on casings default to right, if false than to behind")]
		private bool							defaultDirection					= true;
		[SerializeField]
		[Tooltip("Povinne! Ejected casing shells have random rotation")]
		[Space(10f)]
		private bool 							casingShellsRandomRotation 			= true;
		/// <summary>
		/// Makes sure shells are ejected at most once per reload; WeaponActionAfterReloadingEnd
		/// clears it.
		/// </summary>
		private bool 							casingShellsEjectedOnReload 		= false;
		/// <summary>
		/// Attack ticks fired in the current burst; OnIdleActions sets it back to zero.
		/// </summary>
		private int 							semiAutoBulletCounter 				= 0;

		[SerializeField]
		[Tooltip("Nepovinne! Wanna dual weapon - implicit is false")]
		private bool							secondWeapon						= false;
		[SerializeField]
		[Tooltip("Nepovinne! if secondWeapon is false")]
		private float							secondWeaponTimeToFire				= 0.0f;
		[SerializeField]
		[Space(10f)]
		[Tooltip("Nepovinne! Wanna use maximal ammo or not - implicit is false")]
		private bool 							useMaximal  						= false;
		/// <summary>
		/// Reserve rounds, loaded from the config. DoReload draws from it only when useMaximal is
		/// set, but CanReload requires it to be above zero in every case.
		/// </summary>
		private int							    ammoMaximal					 		= 0;

		[SerializeField]
		[Tooltip("Povinne! Reference to reload animation clip")]
		[Header("Animation clips")]
		private AnimationClip					reloadAnimationClip 				= null;
		[SerializeField]
		[Tooltip("Povinne! Reference to fire animation clip")]
		private AnimationClip					fireAnimationClip					= null;
		[SerializeField]
		[Tooltip("Povinne! Reference to aim fire animation clip")]
		private AnimationClip					aimFireAnimationClip				= null;
		
		[Header("Muzzleflash Holders")]
		[SerializeField]
		[Tooltip("Nepovinne! Implicit False")]
		private bool							useMuzzleflash						= false;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash false")]
		private SpriteRenderer					sideMuzzleRenderer			 		= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash false")]
		private SpriteRenderer					topMuzzleRenderer					= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash false")]
		private SpriteRenderer					frontMuzzleRenderer					= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash false")]
		private Sprite[]						muzzleflashSideSprites				= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash = false || secondWeapon = false")]
		[Space(10f)]
		private SpriteRenderer					sideMuzzleRendererSecondary			= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash = false || secondWeapon = false")]
		private SpriteRenderer					topMuzzleRendererSecondary			= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useMuzzleflash = false || secondWeapon = false")]
		private SpriteRenderer					frontMuzzleRendererSecondary		= null;

		[Header("Particle System")]
		[SerializeField]
		[Tooltip("Nepovinne! Implicit false")]
		private bool							playSparks							= false;
		[SerializeField]
		[Tooltip("Nepovinne! If playSparks false")]
		private ParticleSystem					sparkParticles						= null;
		[SerializeField]
		[Tooltip("Nepovinne! If playSparks false || secondWeapon = false")]
		private ParticleSystem					sparkParticlesSecondary				= null;
		[SerializeField]
		[Tooltip("Nepovinne! Implicit false")]
		private bool							playSmoke							= false;
		[SerializeField]
		[Tooltip("Nepovinne! If playSmoke false")]
		private ParticleSystem					smokeParticles  					= null;
		[SerializeField]
		[Tooltip("Nepovinne! If playSmoke false || secondWeapon = false")]
		private ParticleSystem					smokeParticlesSecondary				= null;

		[Header("Laser Sight")]
		[SerializeField]
		[Tooltip("Nepovinne! Implicit false")]
		private bool							useLaserSight						= false;
		[SerializeField]
		[Tooltip("Nepovinne! If useLaserSight false")]
		private GameObject						laserSight							= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useLaserSight false")]
		[Space(5f)]
		private Vector3							laserSightNonAimRotation			= new Vector3(0.0f, 0.0f, 0.0f);
		[SerializeField]
		[Tooltip("Nepovinne! If useLaserSight false")]
		[Space(25f)]
		private Vector3							laserSightAimRotation				= new Vector3(0.0f, 0.0f, 0.0f);

		[SerializeField]
		[Tooltip("Nepovinne! Implicit false")]
		[Header("Light Front")]
		[Space(10f)]
		private bool							useLightFlash		   				= false;
		[SerializeField]
		[Tooltip("Nepovinne! If useLightFlash false")]
		private Light							lightFlash			 				= null;
		[SerializeField]
		[Tooltip("Nepovinne! If useLightFlash false || secondWeapon = false")]
		private Light							lightFlashSecondary	 				= null;
		[SerializeField]
		[Space(5f)]
		[Tooltip("Nepovinne! Implicit false")]
		private bool							gunHaveFlashlight					= false;
		[SerializeField]
		[Tooltip("Nepovinne! Enabled depending on settings")]
		private Light							flashlightLight						= null;

		[SerializeField]
		[Tooltip("Povinne! Place from where bullet will spawn")]
		[Header("Spawn points")]
		private Transform						bulletSpawnpoint	   				= null;
		[SerializeField]
		[Tooltip("Nepovinne! Place from where bullet will spawn on second weapon if secondWeapon = true")]
		private Transform						bulletSpawnpointSecondary			= null;
		[SerializeField]
		[Tooltip("Povinne! Choose type of casing for gun")]
		private ECasingShell 					casingShellType						= ECasingShell.null_shell;
		[SerializeField]
		[Tooltip("Povinne! Place from where empty shell will spawn")]
		private Transform[]						casingShellSpawnpoint				= null;
		[SerializeField]
		[Tooltip("Nepovinne! Place from where empty shell will spawn if secondWeapon = true")]
		private Transform[]						casingShellSpawnpointSecondary		= null;
		/// <summary>
		/// Fraction of the reload time still left when shells drop. For example, 0.4 on a 3 s
		/// reload ejects them when 1.2 s remain.
		/// </summary>
		[SerializeField]
		[Tooltip("Povinne! when during reload percentage - Range (0 - 1)")]
		[Range(0f, 1f)]
		private float							whenReleaseCoeff					= 0.0f;
		[SerializeField]
		[Tooltip("Povinne! Eject casing shells during reload")]
		private bool 							ejectShellsOnReload 				= false;
		
		[SerializeField]
		[Header("Audio")]
		[Space(10f)]
		private bool							wantSecondSoundOnReload				= false;
		[SerializeField]
		[Tooltip("Povinne! Second sound during reload like closing shotgun")]
		private EGameReloadingSounds			nextReloadingSoundsType				= EGameReloadingSounds.null_sound;
		/// <summary>
		/// Fraction of the reload time still left when the second reload sound plays, measured in
		/// the same way as whenReleaseCoeff.
		/// </summary>
		[SerializeField]
		[Tooltip("Povinne! when during reload percentage - Range (0 - 1)")]
		[Range(0f, 1f)]
		private float							secondSoundDuringReloadCoeff		= 0.0f;
		/// <summary>
		/// Stops the second reload sound from repeating on later frames of the same reload.
		/// </summary>
		private bool							secondSoundOnReloadPlayed			= false;

		private bool							checkLogErrorSingletonCGame			= false;
		private bool							checkLogErrorPlayerController		= false;
		private bool							checkLogErrorWeaponController		= false;

		/// <summary>
		/// For a progressive-damage shop item using sniper ammo, the level damage is multiplied by
		/// the current map's sniper multiplier; every other weapon gets the plain level damage.
		/// </summary>
		private float WeaponDamage
		{
			get
			{
				if (progressiveDamage && weaponIsShopItem && configWeapon.shopItemID == EShopItemID.SniperAmmo)
				{
					return CSingleton<CGameController>.Instance.levelController.GetMapInfoForCurrentMap().sniperDamageMultiplier * CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponDamageForActualLevel(configWeapon.WeaponID);
				}
				else
				{
					return CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponDamageForActualLevel(configWeapon.WeaponID);
				}

			}
		}
		private int WeaponAmmo
		{
			get
			{			
				return CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponAmmoForActualLevel(configWeapon.WeaponID);
			}
		}
		private float WeaponReload
		{
			get
			{			
				return CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponReloadingForActualLevel(configWeapon.WeaponID);
			}
		}
		private float WeaponSpread
		{
			get
			{
				return CSingleton<CZombieKiller>.Instance.weaponDataManager.GetWeaponSpreadForActualLevel(configWeapon.WeaponID);
			}
		}
		private int WeaponSpreadLevel
		{
			get
			{
				return CSingleton<CZombieKiller>.Instance.weaponDataManager.GetLevelOfSpread(configWeapon.WeaponID);
			}
		}


		/// <summary>
		/// Mono setup
		/// </summary>

		private void OnEnable()
		{
			AmmoToHud();
		}

		/// <summary>
		/// Every 120 frames the analyzer's multiple-bullets flag is copied again from the config,
		/// even before initialisation. All the other work waits until the weapon is initialised and
		/// switched on.
		/// </summary>
		private void Update()
		{
			if (Time.frameCount % 120 == 0)
			{
				if (configWeapon != null)
				{
					CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.UseMultipleBullets = configWeapon.useMultipleBullets;
				}
			}

			if (!weaponInitialized || !weaponSwitchedOn)
			{
				return;
			}

			// Reload countdown: the casing eject and the second sound each fire once, when the
			// remaining time first crosses their threshold. Reaching zero ends the reload.
			if (WeaponController.State == EWeaponState.Reloading)
			{
				this.reloadingTime -= Time.deltaTime;
				if (this.ejectShellsOnReload && !this.casingShellsEjectedOnReload && this.reloadingTime <= this.reloadingTimeAtStart * whenReleaseCoeff)
				{
					this.EjectShell();
					this.casingShellsEjectedOnReload = true;
				}

				if (wantSecondSoundOnReload && nextReloadingSoundsType != EGameReloadingSounds.null_sound)
				{
					if (reloadingTime <= this.reloadingTimeAtStart * secondSoundDuringReloadCoeff && nextReloadingSoundsType != EGameReloadingSounds.null_sound && !this.secondSoundOnReloadPlayed)
					{
						CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponReloadSound2D(nextReloadingSoundsType, 1.0f);
						this.secondSoundOnReloadPlayed = true;
					}
				}

				if (reloadingTime <= 0.0f)
				{
					this.WeaponActionAfterReloadingEnd();
				}
			}

			// Ends a reload even when the state is no longer Reloading, if the timer has run out
			// and a mid-reload flag is still set. The end handler clears both flags, so it cannot
			// run twice for the same reload.
			if (reloadingTime <= 0.0f)
			{
				if (casingShellsEjectedOnReload || secondSoundOnReloadPlayed)
				{
					this.WeaponActionAfterReloadingEnd();
				}
			}

			// One attack tick per attackRate seconds. For example, with attackRate 0.1 and
			// Time.time 5.0, the next tick is allowed only after 5.1.
			if (WeaponController.State == EWeaponState.Attacking && Time.time > nextAttack)
			{
				SetAnimatorToDefault();
				StopCoroutine(this.AnimatorToDefaultSpeed());

				nextAttack = Time.time + configWeapon.attackRate;

				// An empty magazine does not fire; instead it pushes the controller into a reload,
				// and ActionAfterFire below still runs for the tick.
				if (StartFire())
				{
					Fire();
				}
				else
				{
					TriggerAutomaticReload();
				}
				
				// The dual weapon fires later from a coroutine and spends a second round from the
				// same magazine.
				if (secondWeapon)
				{
					StartCoroutine(this.FireFromSecondWeapon());
				}

				this.ActionAfterFire();
			}
		}

		/// <summary>
		/// Enabling the object also reapplies the crosshair settings from the config.
		/// </summary>
		public override void ActivateWeapon(bool pActivated)
		{
			if (pActivated)
			{
				gameObject.SetActive(true);
				
				SetInitialCrosshair();				
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The order matters. InitialCheck reads configWeapon and canGunAim. The shop-item flag
		/// must be set before InitializeWeaponAmmo reads it. weaponInitialized is set last, because
		/// Update does nothing until it is true. Any other config type is only logged.
		/// </summary>
		public override void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig)
		{
			if (weaponConfig is CConfigPlayerWeaponProjectile)
			{
				this.configWeapon						= (CConfigPlayerWeaponProjectile)weaponConfig;
				this.canGunAim							= configWeapon.aimEnabled;
				this.InitialCheck();
				this.progressiveDamage					= this.configWeapon.progressiveDamage;
				this.weaponIsShopItem					= this.configWeapon.isShopItem;
				this.InitializeWeaponAmmo();
				this.crosshairSpread					= CSingleton<CGameController>.Instance.hud.crosshair.GetCrosshairSpread((int)configWeapon.crosshair).GetValueOrDefault();
				CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.UseMultipleBullets = configWeapon.useMultipleBullets;
				this.SettingsLightCheck();
				this.weaponSwitchedOn					= true;
				this.weaponInitialized					= true;
			}
			else
			{
				CDebug.LogError("CFPSWeaponShooter -> InitWeaponConfig failed-> config is not CConfigPlayerWeaponProjectile");
			}
		}

		/// <summary>
		/// Shop items take both the magazine and its capacity from the player's owned count for
		/// that item. Other weapons use the level-based ammo. Both branches copy the reserve from
		/// the config.
		/// </summary>
		private void InitializeWeaponAmmo()
		{
			if (weaponIsShopItem)
			{
				if (configWeapon.shopItemID != EShopItemID.None)
				{
					this.ammoActual						= CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(this.configWeapon.shopItemID).count;
					this.ammoCartridge					= CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(this.configWeapon.shopItemID).count;
					this.ammoMaximal					= this.configWeapon.ammoMaximal;
				}
				else
				{
					Debug.LogError("CFPSWeaponShooter ...Weapon is SHOPITEM but this.configWeapon.shopItemID == EShopItemID.None");
				}
			}
			else
			{
				this.ammoActual							= WeaponAmmo;
				this.ammoCartridge						= WeaponAmmo;
				this.ammoMaximal						= this.configWeapon.ammoMaximal;
			}
		}

		/// <summary>
		/// Asserts that each inspector reference needed by the enabled features is present. It also
		/// copies dualWeapon from the config into secondWeapon, which overrides the serialized
		/// value. The laser is set to its non-aim rotation here.
		/// </summary>
		private void InitialCheck()
		{
			if (canGunAim)
			{
				CAssert.IsAssigned(weaponMeshRenderer);
			}

			this.secondWeapon = this.configWeapon.dualWeapon;

			CAssert.IsAssigned(bulletSpawnpoint);
			CAssert.IsAssigned(casingShellSpawnpoint);
			if (secondWeapon)
			{
				CAssert.IsAssigned(bulletSpawnpointSecondary);
				CAssert.IsAssigned(casingShellSpawnpointSecondary);
			}

			if (useMuzzleflash)
			{
				CAssert.IsAssigned(sideMuzzleRenderer);
				CAssert.IsAssigned(topMuzzleRenderer);
				CAssert.IsAssigned(frontMuzzleRenderer);
				CAssert.IsAssigned(muzzleflashSideSprites);
				if (secondWeapon)
				{
					CAssert.IsAssigned(sideMuzzleRendererSecondary);
					CAssert.IsAssigned(topMuzzleRendererSecondary);
					CAssert.IsAssigned(frontMuzzleRendererSecondary);
				}
			}

			if (playSparks)
			{
				CAssert.IsAssigned(sparkParticles);
				if (secondWeapon)
				{
					CAssert.IsAssigned(sparkParticlesSecondary);
				}
			}

			if (useLightFlash)
			{
				CAssert.IsAssigned(lightFlash);
				if (secondWeapon)
				{
					CAssert.IsAssigned(lightFlashSecondary);
				}
			}

			if (gunHaveFlashlight)
			{
				CAssert.IsAssigned(flashlightLight);
			}

			if (useLaserSight)
			{
				CAssert.IsAssigned(laserSight);
				laserSight.transform.localEulerAngles = laserSightNonAimRotation;
			}

			if (playSmoke)
			{
				CAssert.IsAssigned(smokeParticles);
				if (secondWeapon)
				{
					CAssert.IsAssigned(smokeParticlesSecondary);
				}
			}

			CAssert.IsAssigned(reloadAnimationClip);
			CAssert.IsAssigned(fireAnimationClip);
			CAssert.IsAssigned(aimFireAnimationClip);
		}

		/// <summary>
		/// Quality 0 turns the flash and flashlight objects off; any other quality value turns them
		/// on.
		/// </summary>
		public void SettingsLightCheck()
		{
			switch (CSingleton<CZombieKiller>.Instance.settings.Quality)
			{
				case 0:
					EnableLights(false);
					break;
				case 1:
					EnableLights(true);
					break;
				case 2:
					EnableLights(true);
					break;
				default:
					EnableLights(true);
					break;
			}
		}

		/// <summary>
		/// Succeeds only while the magazine holds at least one round; it changes no state.
		/// </summary>
		public bool StartFire()
		{
			if (CheckAmmo())
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Puts the shared weapon controller back to Idle, which ends an Attacking state.
		/// </summary>
		public void StopFire()
		{
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle, false);
		}

		/// <summary>
		/// Shop items never reload. Other weapons can reload only when no reload is running, the
		/// reserve is above zero and the magazine is not full.
		/// </summary>
		public override bool CanReload()
		{
			if (weaponIsShopItem)
			{
				return false;
			}

			return (WeaponController.State != EWeaponState.Reloading && ammoMaximal > 0 && ammoActual != ammoCartridge);

		}

		/// <summary>
		/// The animation is stretched to match the level reload time. For example, with a 2 s clip,
		/// coefficient 1 and WeaponReload 3, the speed coefficient is 1.5, reloadingTime is 3 s and
		/// the animator speed is about 0.67. Algebraically, reloadingTime always equals
		/// WeaponReload.
		/// </summary>
		public override void StartReload()
		{
			CSingleton<CGameController>.Instance.gameControlTutorial.PlayerReloadedGun();

			float speedCoefficient			= configWeapon.reloadClipLengthCoefficient;
			float animationSpeedCoefficient = this.WeaponReload / (reloadAnimationClip.length * speedCoefficient);

			reloadingTime = reloadAnimationClip.length * speedCoefficient * animationSpeedCoefficient;
			reloadingTimeAtStart = reloadingTime;

			animator.speed = 1/ animationSpeedCoefficient;

			animator.Play("Reload");

			CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponReloadSound2D(configWeapon.reloadingSoundsType, animationSpeedCoefficient);
		}

		public override void CheckHudForWeaponType()
		{			
			CSingleton<CGameController>.Instance.hud.AdjustHudForWeaponType(configWeapon.WeaponType, weaponIsShopItem);
		}		

		/// <summary>
		/// The Draw animation is restarted from its first frame at normal speed, and the HUD is
		/// switched to this weapon type.
		/// </summary>
		public override void DoSwitchOn()
		{
			this.weaponSwitchedOn = true;
			this.SetAnimatorToDefault();
			animator.Play("Draw", -1, 0f);
			CheckHudForWeaponType();
		}

		public override void DoSwitchOff()
		{
			this.weaponSwitchedOn = false;
			this.SetAnimatorToDefault();

			animator.Play("SwitchOff", -1, 0f);
		}

		/// <summary>
		/// On both outcomes the sniper slider is reset for sniper-ammo shop items. Only a death
		/// switches the weapon off, which stops Update from running; the death also plays the Death
		/// clip instead of Idle.
		/// </summary>
		public override void OnGameEnd(bool playerSurvived)
		{
			if (playerSurvived)
			{
				if (this.weaponIsShopItem && configWeapon.shopItemID == EShopItemID.SniperAmmo)
				{
					CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ResetSliderToDefault();
				}

				this.SetAnimatorToDefault();
				animator.Play("Idle", -1, 0f);
			}
			else
			{
				if (this.weaponIsShopItem && configWeapon.shopItemID == EShopItemID.SniperAmmo)
				{
					CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ResetSliderToDefault();
				}

				this.weaponSwitchedOn = false;
				this.SetAnimatorToDefault();
				animator.Play("Death", -1, 0f);
			}

		}

		/// <summary>
		/// Returns true only when the gun can aim and aiming was requested; guns that cannot aim
		/// ignore the call. The sniper overlay is shown only in the main game scene, and its
		/// callback hides the weapon mesh.
		/// </summary>
		public override bool SetAiming(bool pState)
		{
			if (canGunAim)
			{
				if (pState)
				{
					this.SetAnimatorToDefault();
					animator.SetBool("isAiming", true);
					animator.Play("Aim", -1, 0f);
					if (SceneManager.GetActiveScene().name.Equals(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName))
					{
						CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ShowSniperModeView(true, ()=>{ weaponMeshRenderer.enabled = false; }, 0.8f);
					}
					WeaponController.AimWithWeaponCamera(true);
					if (useLaserSight)
					{
						laserSight.transform.localEulerAngles = laserSightAimRotation;
					}
				}
				else
				{
					this.SetAnimatorToDefault();
					weaponMeshRenderer.enabled = true;
					animator.SetBool("isAiming", false);
					if (SceneManager.GetActiveScene().name.Equals(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName))
					{
						CSingleton<CGameController>.Instance.hud.sniperModeSliderController.ShowSniperModeView(false, () => { weaponMeshRenderer.enabled = true; }, 0.35f);
					}
					WeaponController.AimWithWeaponCamera(false);
					if (useLaserSight)
					{
						laserSight.transform.localEulerAngles = laserSightNonAimRotation;
					}
				}
			}

			return (canGunAim && pState);
		}

		/// <summary>
		/// After 0.4 s the animator speed is restored, unless a reload is running; the burst
		/// counter is reset so the next trigger pull starts a new burst.
		/// </summary>
		public override void OnIdleActions()
		{
			StartCoroutine(AnimatorToDefaultSpeed());
			if (configWeapon.WeaponType == EWeaponType.Projectile)
			{
				switch (configWeapon.TypeOfShooting)
				{
					case EProjectileType.SemiAutomaticBursts:
						this.semiAutoBulletCounter = 0;
						break;
				}
			}
		}

		/// <summary>
		/// The minimum spread equals WeaponSpread / (v + v / crosshairSpread), where v is
		/// visualRecoilCoefficient. For example, spread 4, v 2 and crosshairSpread 1 give 4 / (2 +
		/// 2) = 1. The decay speed rises with spread level: base 5 + level 2 × 0.5 = 6.
		/// </summary>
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
				CSingleton<CGameController>.Instance.hud.crosshair.EnableCrosshair((int)configWeapon.crosshair);
				CSingleton<CGameController>.Instance.hud.crosshair.SetMinimumSpread((WeaponSpread / (configWeapon.visualRecoilCoefficient + configWeapon.visualRecoilCoefficient / crosshairSpread)));
				this.actualCrosshairSpread = WeaponSpread + CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(0);
				CSingleton<CGameController>.Instance.hud.crosshair.SetDecreaseSpeed(configWeapon.decreasePulseSpeed + WeaponSpreadLevel * configWeapon.AddDecreasePulseSpeed);
				CSingleton<CGameController>.Instance.hud.crosshair.SetIncreaseSpeed(configWeapon.increasePulseSpeed);
				CSingleton<CGameController>.Instance.hud.crosshair.SetMaximalRecoil(configWeapon.maximalRecoil);
			}
		}

		/// <summary>
		/// Moves the controller to Idle first and then to Reloading, so the switch into Reloading
		/// starts from Idle.
		/// </summary>
		void TriggerAutomaticReload()
		{
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle, false);
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Reloading, false);
		}

		private void SetAnimatorToDefault()
		{
			animator.speed = 1;
		}

		/// <summary>
		/// With a reserve, only what the reserve can cover is moved into the magazine. For example,
		/// capacity 30, 12 loaded and 50 in reserve leave 30 loaded and 32 in reserve. With only 10
		/// in reserve, 22 are loaded and the reserve drops to 0. The Reloads stat is counted only
		/// without a reserve.
		/// </summary>
		private void DoReload()
		{
			if (!useMaximal)
			{
				ammoActual = ammoCartridge;
				AmmoToHud();
				CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.Reloads++;
			}
			else
			{
				if (ammoMaximal >= ammoCartridge - ammoActual)
				{
					ammoMaximal = ammoMaximal - (ammoCartridge - ammoActual);
					ammoActual = ammoCartridge;
					AmmoToHud();
				}
				else
				{
					ammoActual = ammoActual + ammoMaximal;
					ammoMaximal = 0;
					AmmoToHud();
				}
			}
		}

		/// <summary>
		/// Before InitWeaponConfig runs, the ammo fields still hold their default of zero, so
		/// OnEnable can show zero.
		/// </summary>
		private void AmmoToHud()
		{
			
			if (!useMaximal)
			{
				CSingleton<CGameController>.Instance.hud.SetAmmo(ammoActual);
			}
			else
			{
				CSingleton<CGameController>.Instance.hud.SetAmmoWithMax(ammoActual, ammoMaximal);
			}
			
		}

		/// <summary>
		/// The 0.4 s delay gives a fire animation time to finish at its faster speed before the
		/// speed is set back to 1.
		/// </summary>
		private IEnumerator AnimatorToDefaultSpeed()
		{
			yield return new WaitForSeconds(0.4f);

			if (WeaponController.State != EWeaponState.Reloading)
			{
				SetAnimatorToDefault();
			}
		}

		/// <summary>
		/// Waits secondWeaponTimeToFire seconds and then fires the second gun if a round is still
		/// left. An empty magazine here starts no reload.
		/// </summary>
		private IEnumerator FireFromSecondWeapon()
		{
			yield return new WaitForSeconds(secondWeaponTimeToFire);

			if (this.StartFire())
			{
				Fire(true);
			}
		}

		/// <summary>
		/// Plays the fire or aim-fire clip at a speed scaled by the config, then an empty-click
		/// sound at a random pitch factor between 0.9 and 1.1, and pulses the reload hint on the
		/// HUD.
		/// </summary>
		private void FireEmptyShoot(bool secondWeaponFire)
		{
			if (configWeapon.WeaponType == EWeaponType.Projectile)
			{
				float speedCoefficient = 0.0f;
				float animationLength = 0.0f;

				if (!secondWeaponFire)
				{
					if (WeaponController.IsAiming)
					{
						speedCoefficient = configWeapon.aimFireClipLengthCoefficient;
						animationLength = (aimFireAnimationClip.length * speedCoefficient);
						animator.speed = 1 / animationLength;
						animator.Play("Aim Fire", -1, 0f);
					}
					else
					{
						speedCoefficient = configWeapon.fireClipLengthCoefficient;
						animationLength = (fireAnimationClip.length * speedCoefficient);
						animator.speed = 1 / animationLength;
						animator.Play("Fire", -1, 0f);
					}
				}
				
				CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponEmptyClickSound2D(configWeapon.emptyClickSoundsType, Random.Range(0.9f, 1.1f));

				CSingleton<CGameController>.Instance.hud.PulseReload(ammoActual);
			}
		}

		/// <summary>
		/// Shells are ejected on every shot unless the weapon ejects them during reload. One round
		/// is spent per shot, even when the weapon uses multiple bullets; numberBullets only sets
		/// how many rays are cast.
		/// </summary>
		private void Fire(bool secondWeaponFire = false)
		{
			if (configWeapon.WeaponType == EWeaponType.Projectile)
			{
				if (!this.ejectShellsOnReload)
				{
					this.EjectShell(secondWeaponFire);
				}
				this.CreateMuzzle(secondWeaponFire);
				this.EffectsOfFiring(secondWeaponFire);
				this.DecreaseCurrentAmmo();				
				if (!configWeapon.useMultipleBullets)
				{
					this.ShootWithRaycast(secondWeaponFire);
				}
				else
				{
					for (int i = 0; i < configWeapon.numberBullets; i++)
					{
						this.ShootWithRaycast(secondWeaponFire);
					}					
				}
			}
		}

		/// <summary>
		/// Automatic weapons keep firing while the state stays Attacking. Bursts stop after
		/// semiAutomaticNumberOfBullets ticks; for example, 3 stops on the third tick.
		/// Non-automatic weapons stop after one tick.
		/// </summary>
		private void ActionAfterFire()
		{
			if (configWeapon.WeaponType == EWeaponType.Projectile)
			{
				switch (configWeapon.TypeOfShooting)
				{
					case EProjectileType.Automatic:
						break;
					case EProjectileType.SemiAutomaticBursts:
						this.semiAutoBulletCounter++;
						if (this.semiAutoBulletCounter >= configWeapon.semiAutomaticNumberOfBullets)
						{
							this.StopFire();
						}
						break;
					case EProjectileType.NonAutomatic:
						this.StopFire();
						break;
				}
			}
		}

		/// <summary>
		/// Moves the controller through None to Idle, then refills the magazine and clears both
		/// per-reload flags so the next reload can trigger them again.
		/// </summary>
		private void WeaponActionAfterReloadingEnd()
		{
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.None, true);
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle, true);
			
			this.SetAnimatorToDefault();
			this.DoReload();
			this.casingShellsEjectedOnReload = false;
			this.secondSoundOnReloadPlayed = false;
		}		

		/// <summary>
		/// One pooled shell per spawn point is returned to the pool after 4 s. When the shells are
		/// pushed, the push goes up and to the right of the weapon by default, or mostly up and
		/// slightly backward otherwise, with a random strength between the min and max. Calls made
		/// during a reload use the primary spawn points.
		/// </summary>
		private void EjectShell(bool secondWeaponFire = false)
		{
			if (casingShellType != ECasingShell.null_shell)
			{
				Transform[] CSSpawnPointsArray;
				if (secondWeaponFire)
				{
					CSSpawnPointsArray = casingShellSpawnpointSecondary;
				}
				else
				{
					CSSpawnPointsArray = casingShellSpawnpoint;
				}

				GameObject casingShell;
				for (int i = 0; i < CSSpawnPointsArray.Length; i++)
				{
					// The casing type's enum value is used as the pool id.
					casingShell = CSingleton<CZombieKiller>.Instance.poolManager.CasingShells.Get<CCasingsShellsId>((int)this.casingShellType, true).gameObject;
					casingShell.transform.position = CSSpawnPointsArray[i].position;
					if (casingShellsRandomRotation)
					{
						casingShell.transform.rotation = Random.rotation;
					}
					else
					{
						casingShell.transform.Rotate(new Vector3(-90f, 0, 0));
					}

					CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.CasingShells, casingShell, 4.0f);

					casingShell.SetActive(true);

					Quaternion rotation = Quaternion.identity;
					if (defaultDirection)
					{
						rotation = Quaternion.LookRotation(transform.right + transform.up);
					}
					else
					{
						rotation = Quaternion.LookRotation(0.3f * -transform.forward + 1.5f * transform.up);
					}

					if (this.useForceOnCasingShells)
					{
						casingShell.GetComponent<Rigidbody>().AddForce((rotation * (Vector3.forward)) * Random.Range(casingForceMix, casingForceMax));
					}

					StartCoroutine(CasingShellSound());
				}

			}
		}

		/// <summary>
		/// The casing sound plays 0.5 s after each shell, so a weapon with several spawn points
		/// plays several sounds.
		/// </summary>
		private IEnumerator CasingShellSound()
		{
			yield return new WaitForSeconds(0.5f);
			CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponCasingShellsSound2D(configWeapon.casingsShellsSoundsType);
		}

		/// <summary>
		/// The primary and secondary barrels use separate renderers, particles and lights, chosen
		/// by which gun fired.
		/// </summary>
		private void CreateMuzzle(bool secondWeaponFire)
		{
			if (useMuzzleflash)
			{
				if (!secondWeaponFire)
				{
					StartCoroutine(MuzzleFlash(sideMuzzleRenderer, topMuzzleRenderer, frontMuzzleRenderer, sparkParticles, smokeParticles, lightFlash));
				}
				else
				{
					StartCoroutine(MuzzleFlash(sideMuzzleRendererSecondary, topMuzzleRendererSecondary, frontMuzzleRendererSecondary, sparkParticlesSecondary, smokeParticlesSecondary, lightFlashSecondary));
				}
			}
		}

		/// <summary>
		/// With the debug infinite-ammo flag set, neither the magazine nor the shop item count is
		/// reduced, but the HUD still refreshes. When the shop count reaches zero, the quick bar is
		/// sent the None action.
		/// </summary>
		private void DecreaseCurrentAmmo()
		{
			if (!CScriptableSingleton<CConfigDebug>.Instance.infinityAmmo)
			{
				ammoActual--;
			}

			if (weaponIsShopItem)
			{
				if (configWeapon.shopItemID != EShopItemID.None)
				{
					if (!CScriptableSingleton<CConfigDebug>.Instance.infinityAmmo)
					{
						CSingleton<CZombieKiller>.Instance.ShopItemDataManager.UseShopItem(configWeapon.shopItemID);
					}
					CSingleton<CGameController>.Instance.hud.gameQuickBar.TryRefreshButtonWithID(configWeapon.shopItemID);

					if (CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(configWeapon.shopItemID).count == 0)
					{
						CSingleton<CGameController>.Instance.hud.gameQuickBar.TryPlayActionOfButtonWithID(EShopItemID.None);
					}
				}
			}

			AmmoToHud();
		}

		private bool CheckAmmo()
		{
			if (ammoActual > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The shot pulse widens actualCrosshairSpread, which scatters later rays. Only the primary
		/// gun animates; for example, a 0.5 s clip with coefficient 0.4 gives a length of 0.2 and
		/// an animator speed of 5.
		/// </summary>
		private void EffectsOfFiring(bool secondWeaponFire)
		{
			if (configWeapon.crosshair != ECrosshairType.None)
			{
				this.actualCrosshairSpread = WeaponSpread + CSingleton<CGameController>.Instance.hud.crosshair.AddImpulse(configWeapon.crosshairPulse);
			}

			CSingleton<CGameController>.Instance.hud.evaluationController.AddShotsStat(configWeapon.useMultipleBullets ? this.configWeapon.numberBullets : 1);

			float speedCoefficient = 0.0f;
			float animationLength = 0.0f;

			if (!secondWeaponFire)
			{
				if (WeaponController.IsAiming)
				{
					speedCoefficient = configWeapon.aimFireClipLengthCoefficient;
					animationLength = (aimFireAnimationClip.length * speedCoefficient);
					animator.speed = 1 / animationLength;
					animator.Play("Aim Fire", -1, 0f);
				}
				else
				{
					speedCoefficient = configWeapon.fireClipLengthCoefficient;
					animationLength = (fireAnimationClip.length * speedCoefficient);
					animator.speed = 1 / animationLength;
					animator.Play("Fire", -1, 0f);
				}
			}

			CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponFireSound2D(configWeapon.shootingSoundsType, Random.Range(0.9f, 1.1f));
		}

		/// <summary>
		/// Both side and top renderers get a randomly chosen sprite from the same array. The flash
		/// and light stay on for 0.03 s; particles are only started here.
		/// </summary>
		private IEnumerator MuzzleFlash(SpriteRenderer sideMuzzle, SpriteRenderer topMuzzle, SpriteRenderer frontMuzzle, ParticleSystem sparks, ParticleSystem smoke, Light lightFlash)
		{
			sideMuzzle.sprite = muzzleflashSideSprites[Random.Range(0, muzzleflashSideSprites.Length)];
			topMuzzle.sprite = muzzleflashSideSprites[Random.Range(0, muzzleflashSideSprites.Length)];

			sideMuzzle.enabled = true;
			topMuzzle.enabled = true;
			frontMuzzle.enabled = true;

			if (playSparks)
			{
				sparks.Play();
			}

			if (playSmoke)
			{
				smoke.Play();
			}

			if (useLightFlash)
			{
				lightFlash.enabled = true;
			}

			yield return new WaitForSeconds(0.03f);

			if (useLightFlash)
			{
				lightFlash.enabled = false;
			}
			
			sideMuzzle.enabled = false;
			topMuzzle.enabled = false;
			frontMuzzle.enabled = false;
		}

		/// <summary>
		/// Counted as one shot per ray. The ray starts at the camera's viewport centre and follows
		/// the weapon's forward axis, turned toward a random rotation by between 0 and
		/// actualCrosshairSpread degrees; for example, a spread of 4 scatters it by up to 4°.
		/// </summary>
		private void ShootWithRaycast(bool secondWeaponFire)
		{

			CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.Shots++;

			Vector3 rayOrigin				= CSingleton<CGameController>.Instance.fpsCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
			Vector3 rayDirection			= transform.forward;
			Quaternion rotation				= Quaternion.LookRotation(rayDirection);
			Quaternion rotationRandom		= Random.rotation;
			rotation						= Quaternion.RotateTowards(rotation, rotationRandom, Random.Range(0f, actualCrosshairSpread));
			Vector3 rayDirectionWithRecoil	= rotation * Vector3.forward;

			RaycastHit hit;
			// The trail is taken from the projectile pool with id 1 and placed at the muzzle of
			// whichever gun fired, while the hit test itself uses the camera ray.
			GameObject trail				= CSingleton<CZombieKiller>.Instance.poolManager.Projectile.Get<CProjectilePoolId>(1, true).gameObject;
			
			if (!secondWeaponFire)
			{
				trail.transform.position = bulletSpawnpoint.position;
			}
			else
			{
				trail.transform.position = bulletSpawnpointSecondary.position;
			}
			if (Physics.Raycast(rayOrigin, rayDirectionWithRecoil, out hit, configWeapon.weaponRange))
			{
				CPartialDamageHandler	partialDamageHandler	= hit.collider.GetComponent<CPartialDamageHandler>();
				Rigidbody				rigidbody				= hit.collider.GetComponent<Rigidbody>();
				CHittableObject			hittableObject			= hit.collider.GetComponent<CHittableObject>();
				CHitMaterialSound		hitMaterialSound		= hit.collider.GetComponent<CHitMaterialSound>();

				// An impact mark is placed only on surfaces that take no damage and are not on
				// layers 10 or 13. It is parented to the hit object so it moves with it, and
				// returned to the pool after 5 s.
				if (partialDamageHandler == null && hittableObject == null && hit.collider.gameObject.layer != 10 && hit.collider.gameObject.layer != 13)
				{
					GameObject hitObj				= CSingleton<CZombieKiller>.Instance.poolManager.Impact.Get<CImpactPoolId>(1, true).gameObject;
					hitObj.transform.position		= hit.point;
					hitObj.transform.SetParent(hit.transform);
					hitObj.transform.rotation		= Quaternion.FromToRotation(Vector3.up, hit.normal);
					hitObj.SetActive(true);
					CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Impact, hitObj, 5.0f);
				}

				// Loose rigidbodies are pushed along the inverse surface normal, and multi-bullet
				// weapons split the force evenly across their rays.
				if (rigidbody != null && rigidbody.gameObject.layer != 10 && partialDamageHandler == null)
				{
					if (configWeapon.useMultipleBullets)
					{
						rigidbody.AddForce(-hit.normal * (configWeapon.hitForceItems / configWeapon.numberBullets));
					}
					else
					{
						rigidbody.AddForce(-hit.normal * (configWeapon.hitForceItems));
					}
				}

				// Damage and force are split across the rays and truncated to whole numbers. For
				// example, 100 damage over 8 rays gives 12 per ray. Each ray that hits counts as a
				// successful shot.
				if (partialDamageHandler != null)
				{
					partialDamageHandler.HitPosition(hit.point);
					if (configWeapon.useMultipleBullets)
					{
						partialDamageHandler.RecievePartialDamage((int)(this.WeaponDamage / configWeapon.numberBullets), (-rayDirectionWithRecoil.normalized), ((configWeapon.hitForce / configWeapon.numberBullets)), true, true, configWeapon.numberBullets);
					}
					else
					{
						partialDamageHandler.RecievePartialDamage((int)(this.WeaponDamage), -rayDirectionWithRecoil.normalized, configWeapon.hitForce, true, true, 1);
					}
					CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.SuccesfullShots++;
				}

				if (hittableObject != null)
				{
					hittableObject.RecieveHit((int)this.WeaponDamage, default(Vector3), 0.0f);
				}

				if (hitMaterialSound != null)
				{
					hitMaterialSound.PlayHitSound();
				}
				
				ShowRaycastedTrail(trail, hit);
			}
			else
			{
				ShowNonRaycastedTrail(trail, rayOrigin, rayDirectionWithRecoil);
			}
		}

		/// <summary>
		/// Used on a miss: the trail is aimed at the point weaponRange along the ray. It is
		/// returned to the pool after 0.3 s, whether or not it has arrived.
		/// </summary>
		void ShowNonRaycastedTrail(GameObject trailGo, Vector3 rayOrigin, Vector3 rayDirection)
		{
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

			// Trail time equals distance / range × 0.13. For example, 50 units on a range of 100
			// gives 0.065 s. Under 7 units the trail gets zero time.
			float distance = Vector3.Distance(trailGo.transform.position, rayOrigin + rayDirection * configWeapon.weaponRange);

			if (distance < 7.0f)
			{
				trailGo.GetComponent<TrailRenderer>().time = 0;
			}
			else
			{
				trailGo.GetComponent<TrailRenderer>().time = (distance / configWeapon.weaponRange) * 0.2f / 2f * 1.3f;
			}

			trailGo.SetActive(true);

			trailGo.GetComponent<Rigidbody>().AddForce((rayOrigin + rayDirection * configWeapon.weaponRange - trailGo.transform.position) * 100f);

			trailGo = null;
		}

		/// <summary>
		/// Used on a hit, with the same trail timing and pool return as a miss but aimed at the hit
		/// point; the push is 100 times the offset to the target.
		/// </summary>
		void ShowRaycastedTrail(GameObject trailGo, RaycastHit hit)
		{
			CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

			float distance = Vector3.Distance(trailGo.transform.position, hit.point);

			if (distance < 7.0f)
			{
				trailGo.GetComponent<TrailRenderer>().time = 0;
			}
			else
			{
				trailGo.GetComponent<TrailRenderer>().time = (distance / configWeapon.weaponRange) * 0.2f / 2f * 1.3f;
			}

			trailGo.SetActive(true);

			trailGo.GetComponent<Rigidbody>().AddForce((hit.point - trailGo.transform.position) * 100f);

			trailGo = null;
		}

		/// <summary>
		/// Only references that are assigned are toggled, and the whole light object is switched on
		/// or off, not just the Light component.
		/// </summary>
		private void EnableLights(bool enable)
		{
			if (lightFlash != null)
			{
				lightFlash.gameObject.SetActive(enable);
			}
			if (lightFlashSecondary != null)
			{
				lightFlashSecondary.gameObject.SetActive(enable);
			}
			if (flashlightLight != null)
			{
				flashlightLight.gameObject.SetActive(enable);
			}
		}

		private void OnDestroy()
		{
		}
	}
}
