/*
 * ScriptableObject weapon configs: one base holding what every weapon shares (identity, type,
 * range, hit forces, attack rate, crosshair and recoil), and four concrete asset types for melee,
 * projectile, throwable and tool weapons, each created from its own Configs menu entry.
 * CZombieKiller keeps them as base-typed references in configPlayerWeapon. Header and Space
 * attributes only shape the inspector layout and change no data.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace ZombieKiller
{
    /// <summary>
    /// Damage is not declared here but in each derived class. Code holding a
    /// CConfigPlayerWeaponBase, such as a configPlayerWeapon entry, must cast to the concrete type
    /// to read it.
    /// </summary>
    public class CConfigPlayerWeaponBase : ScriptableObject
    {
		[Space(10)]
		[Header("<<<GENERAL REGION>>>")]

		[Space(10)]
		[Space(2)]
		public bool dualWeapon;
		[Space(2)]
		[Tooltip("Sniper/ grenade/ melee")]
		public bool progressiveDamage;

		[Space(2)]
		[Tooltip("Change weapon behaviour ... if weapon is shopItem")]
		public bool isShopItem;
		[Space(2)]
		[Tooltip("ID of shop item")]
		public EShopItemID shopItemID;


		[Header("Weapon TYPE - PROJECTILE/MEELE")]
		public EWeaponType WeaponType;

        [Header("Weapon ID")]
		public EWeaponId WeaponID;
		public string nameGun;
		public GameObject prefabToWeapon;

		[Space(7)]
        public float weaponRange;
        public float hitForce; // pokud nezasahnu enemáka, ale objekty
        public float hitForceItems;

		/// <summary>
		/// Works for melee and projectile weapon
		/// </summary>
        public float attackRate;

        [Header("--General - Crosshair")]
		public ECrosshairType crosshair;
		public float crosshairPulse;
		[Space(5)]
		public float increasePulseSpeed;
		public float decreasePulseSpeed;
		public float AddDecreasePulseSpeed = 0; //nemusi byt zadano v inspectoru => bude 0
		[Space(3)]
		public float maximalRecoil;

		/// <summary>
		/// Range limits only the inspector slider to 0.1 to 100. The default of 10 sits inside that
		/// range, but values set from code are not clamped.
		/// </summary>
		[Tooltip("Visual ... Range 0.1f - 100f (najvacsi po najmensi crosshair)")]
		[Range(0.1f, 100f)]
		public float visualRecoilCoefficient = 10.0f;
    }

	/// <summary>
	/// Melee asset with an integer damage, a melee attack sound enum and repeatOnHold, which
	/// defaults to true.
	/// </summary>
	[CreateAssetMenu(menuName = "Configs/Weapon melee")]
	public class CConfigPlayerWeaponMelee : CConfigPlayerWeaponBase
	{
		[Space(10)]
		[Header("<<<MELEE REGION>>>")]

		[Space(10)]
		public int damage;

		[Header("--Melee - Audio")]
		[Tooltip("Povinne! Attack sound for melee weapon")]
		public EGameMeleeAttackSounds meleeAttackSoundsType;

		public bool repeatOnHold = true; // false pouzijem pri HOLD mode v attack => Default true
	}

	/// <summary>
	/// Projectile damage is a float paired with damageAdd, while melee, throwable and tool damage
	/// are ints. Initializers such as maxLevel 5, TypeOfShooting Automatic and the clip
	/// coefficients of 1 apply only to newly created assets. Existing assets keep their serialized
	/// values.
	/// </summary>
	[CreateAssetMenu(menuName = "Configs/Weapon projectile")]
	public class CConfigPlayerWeaponProjectile : CConfigPlayerWeaponBase
	{
		[Space(10)]
		[Space(10)]
		[Header("<<<PROJECTILE REGION>>>")]

		public bool aimEnabled;

		[Space(3)]
		public int costFullGun;

		[Space(7)]
		public float damage;
		public float damageAdd;
		public int damageCost;

		[Space(7)]
		public int ammo;
		public int ammoAdd;
		public int ammoCost;
		public int ammoMaximal;

		[Space(7)]
		public float spread; // angle offset (to the cone) that bullet went trough...
		public float spreadAdd;
		public int spreadCost;

		[Space(7)]
		public float reloading;
		public float reloadingAdd;
		public int reloadingCost;

		[Space(10)]
		public int nextLevelCost;

		public bool useMultipleBullets;
		public int numberBullets;

		[Tooltip("Only if projectile type == EProjectileType.SemiAutomaticBursts - implicit is 0 , Used ONLY by semi-automatic guns, how many bullets will gun fire before set state to Idle")]
		public int semiAutomaticNumberOfBullets;

		[Header("--Projectile - Audio")]
		[Tooltip("Povinne! Reloading sound for gun")]
		public EGameReloadingSounds reloadingSoundsType;
		[Tooltip("Povinne! Shooting sound for gun")]
		public EGameShootingSounds shootingSoundsType;
		[Tooltip("Povinne! Casings/Shells sound for gun")]
		public EGameCasingsShellsSounds casingsShellsSoundsType;
		[Tooltip("Povinne! Empty shoot click for gun")]
		public EGameEmptyWeaponClickSounds emptyClickSoundsType;

		[Space(7)]
		public int maxLevel = 5;

		[Space(10)]
		[Tooltip("Set if WeaponType is projectile")]
		public EProjectileType TypeOfShooting = EProjectileType.Automatic;

		[Header("--Projectile - Animation clip coeff - length")]
		public float reloadClipLengthCoefficient = 1f;
		public float fireClipLengthCoefficient = 1f;
		public float aimFireClipLengthCoefficient = 1f;
	}

	/// <summary>
	/// Throwable asset that carries the Rigidbody of the thrown object and a ground-contact
	/// explosion time alongside its integer damage.
	/// </summary>
	[CreateAssetMenu(menuName = "Configs/Weapon throwable")]
	public class CConfigPlayerWeaponThrowable : CConfigPlayerWeaponBase
	{
		[Space(10)]
		[Space(10)]
		[Header("<<<THROWABLE REGION>>>")]
		public int damage;
		public Rigidbody throwableItemRigidbody;

		[Space(10)]
		[Space(10)]
		[Header("<<<GRENADE REGION>>>")]
		public float groundContactExplosionTime;

		public bool repeatOnHold = true; // false pouzijem pri HOLD mode v attack => Default true
	}

	/// <summary>
	/// Tool asset that mirrors melee (integer damage, melee attack sound enum, repeatOnHold) and
	/// adds three attack clip length coefficients defaulting to 1.
	/// </summary>
	[CreateAssetMenu(menuName = "Configs/Weapon tools")]
	public class CConfigPlayerWeaponTools : CConfigPlayerWeaponBase
	{
		[Space(10)]
		[Header("<<<TOOLS REGION>>>")]

		[Space(10)]
		public int damage;

		[Header("--Tools - Audio")]
		[Tooltip("Povinne! Attack sound for melee tool weapon")]
		public EGameMeleeAttackSounds toolMeleeAttackSoundsType;

		public bool repeatOnHold = true; // false pouzijem pri HOLD mode v attack => Default true

		[Header("--Tools - Animation clip coeff - length")]
		public float attack1ClipLengthCoefficient = 1f;
		public float attack2ClipLengthCoefficient = 1f;
		public float attack3ClipLengthCoefficient = 1f;
	}
}
