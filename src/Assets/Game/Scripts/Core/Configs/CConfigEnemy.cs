/*
 * Enemy tuning asset created from the Configs/Enemy menu. It holds combat stats, force
 * resistances, movement, navmesh sizing, lives, per-body-part health and sound choices.
 * CZombieKiller.GetEnemyConfig finds an asset by its enemyType within its configEnemies array.
 */
using UnityEngine;
using SolvoTix;


namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Configs/Enemy")]
    public class CConfigEnemy : ScriptableObject
    {
        /// <summary>
        /// Lookup key. When two assigned assets share a type, GetEnemyConfig returns the one
        /// earlier in the array and never reaches the other.
        /// </summary>
        public EEnemyType enemyType;

        [Header("ENEMY STATS")]
		public int damage;
		public int specialDamage;
		public float attackRange;
        public float attackRate;

        [Space(5)]
		[Tooltip("Resistance against hit force power from player weapon (can be GUN,TOOL,MELEE).")]
		public int hitForceResistance;

		[Tooltip("Resistance against Barrel explosion force")]
		public int barrelForceResistance;

		[Space(10)]
		[Tooltip("Síla, která enemáka vyhodí do vzduchu po lasthitu.")]
		public float lastHitForce;

		[Space(10)]
		public float walkSpeed;
        public float crawlSpeed; // will be used only if boss has SKILLS ABILITY => CBossSkills & is crawling... OK

		[Space(10)]
		[Tooltip("Pouze pokud má útok na dálku i na blízko.")]
		public float closeAttackRange;

		[Space(10)]
		public float navmeshRadius;
		public float baseOffset;

		[Header("ENEMY HEALTH")]
		public int lives;

		[Header("Body parts - health")]
		public int health_Head;
		public int health_Body;
		[Tooltip("Když je tělo na 2 části. Např. Butcher.")]
		public int health_Body2;
		public int health_L_Arm;
		public int health_L_Hand;
		public int health_L_Thight;
		public int health_L_Leg;
		public int health_R_Arm;
		public int health_R_Hand;
		public int health_R_Thight;
		public int health_R_Leg;

		[Header("AUDIO")]
		[Tooltip("Enemy sounds - attack")]
		public EGameEnemyAttackSounds attackSound;
		[Tooltip("Enemy sounds - idle")]
		public EGameEnemyIdleSounds idleSound;
		[Tooltip("Enemy sounds - death")]
		public EGameEnemyDeathSounds deathSound;

		[Header("audio settings")]
		[MinMaxRange(0.0f, 10.0f)]
		public RangedFloat idleSoundsTimeInterval;

		[Space(5)]
		[Tooltip("Enemy is gigant - sound is 2D")]
		public bool enemySound2D = false;
		[Tooltip("attack sound is shooter type")]
		public bool shooterTypeSound = false;
		[Tooltip("Idle sound is played on way to player")]
		public bool idleSoundOnWayToPlayer = true;
	}
}
