/*
 * Runs a pooled enemy through its whole life on the client. OnPoolInit calls Init, which builds
 * the animator and movement controllers and copies the CConfigEnemy values into them.
 * OnBeforeActivate then picks a NavMesh agent type and a random start delay, and OnAfterActivate
 * configures and enables the NavMeshAgent. Each frame Update walks the enemy along its walk-point
 * chain toward the player, prepares and triggers attacks on a randomized timer, and plays idle
 * sounds. Die stops the enemy, reports the kill and fades the body once it lies still.
 * OnReturnToPool clears isInit so the next reuse initializes again, and subclasses customize
 * behavior through the empty virtual hooks.
 */
using UnityEngine;
using UnityEngine.AI;
using SolvoTix;
using System;

namespace ZombieKiller
{
    public abstract class CEnemyBase : MonoBehaviour, IPoolable
    {

        [SerializeField]
        [Tooltip("Povinné pro enemáky s ragdollem. Pro určení polohy enemáka při pádu po smrti.")]
        public GameObject pelvis = null;
        [NonSerialized]
        public Animator _animator;
        public CEnemyAnimatorController animatorController;
        public CEnemyMovementController movementController;
        [SerializeField]
        public bool lockPosition = false;
        [SerializeField]
        public bool isBoss = false;
        [NonSerialized]
        public int leanTweenCalls;
        [NonSerialized]
        public int setLayerWeightCalls;
        [NonSerialized]
        public CMainDamageHandler damageHandler;

        [SerializeField]
        [Tooltip("Jestli se enemák může pohnout ze své počáteční pozice.")]
        public bool isStatic = false;


        [SerializeField]
        [Tooltip("Regulátor rychlosti animace pohybu.")]
        public float movementSpeedMultiplier = 1;

        [SerializeField]
        [Tooltip("Jestli sebou enemák při zásahu škubne.")]
        protected bool reactsOnHit = true;

        [Tooltip("Použije pouze malý offset na detekci dosažení move pointu.")]
        public bool reachMovePointExactly = false;

        [NonSerialized]
        public CConfigEnemy enemyConfig;

        [NonSerialized]
        protected int damage;
        [NonSerialized]
        protected int specialDamage;

        [NonSerialized]
        protected float attackRate;
        [NonSerialized]
        public float attackRange;
        [NonSerialized]
        public float standartAttackRange;

        [NonSerialized]
        public float closeAttackRange;

        /// <summary>
        /// Used as the number of one-second stillness checks that AfterDeathAction allows before
        /// the body fades anyway.
        /// </summary>
        private const float DEATH_DURATION = 5;

        [SerializeField]
        [Tooltip("O kolik stupňů má být enemák při útoku otočen okolo své osy.")]
        public float rotationOffset = 0;

        [NonSerialized]
        public bool isPreparedForAttack;
        [SerializeField]
        public bool isChangingState = false;

        /// <summary>
        /// Pelvis or root position seen at the previous stillness check; a move of under 0.1 units
        /// since then counts as lying still.
        /// </summary>
        private Vector3 lastDeadPosition;

        private const float WALK_RANGE = 1F;

        [SerializeField]
        [Tooltip("jak dlouho se bude blendovat do Attack layer v animátoru. default = 0.5")]
        protected float prepareAttackDuration = 0.5f;

        [SerializeField]
        [Tooltip("Reset hodnot animátoru po spawnu.")]
        private bool autoResetAnimator = true;

        [SerializeField]
        [Tooltip("Pokud nemá animaci plazení, zůstane vždy stát.")]
        public bool canCrawl;

        [NonSerialized]
        public bool isAlive = true;
        [SerializeField]
        public bool isStanding = true;

        [Tooltip("Pokud enemákovi odpadne noha => nemůže chodit, musí se plazit.")]
        [SerializeField]
        public bool canWalk = true;

        [SerializeField]
        public EEnemyType enemyType = EEnemyType.Undefined;

         /// <summary>
         /// Half a second of random spread for the attack timer; see SetNextAttack.
         /// </summary>
         const float ATTACK_RATE_DEVIATION = -0.5F;
         /// <summary>
         /// Time.time after which IsReadyToAttack allows the next attack.
         /// </summary>
         float nextAttack;

        [Tooltip("Má být enemák po útoku příliš zblízka odhozen zpět.")]
        [SerializeField]
        private bool pushEnemyBack = true;

        [SerializeField]
        public int waveIndex = -1;

        const float HIT_TIME = 0.2F;

        private const float NAVMESH_ATTACK_RADIUS = 1f;

        [NonSerialized]
        public CEnemiesPoolId poolId;

        [SerializeField]
        protected bool closeToAttackRangeActionDone = false;

        /// <summary>
        /// Time.time before which Update keeps the enemy standing still. Init sets it 3 seconds
        /// ahead, and OnBeforeActivate replaces that with a random 0 to 2 second delay.
        /// </summary>
        public float activityStart = 3;
        /// <summary>
        /// Time.time of the last hit dealt by HitPlayer, used for its throttle.
        /// </summary>
        float lastHitPlayer;
        /// <summary>
        /// Time.time at which Die ran.
        /// </summary>
        public float deathTime;
        public bool debugActions;

        [SerializeField]
        private bool simpleAttack = true;

        [SerializeField]
        public bool autoAttack = true;

        [NonSerialized]
        public CAudioHandle audioHandle;
        protected EGameEnemyAttackSounds enemyAttackSound;
        private EGameEnemyIdleSounds enemyIdleSound;
        private EGameEnemyDeathSounds enemyDeathSound;
        private float idleSoundTimer;
        private float minTimeOfNextIdleSound;
        private float maxTimeOfNextIdleSound;
        private float nextIdleSoundTime;
        /// <summary>
        /// Source of the most recent idle sound, kept so PlayEnemyDeathSound can stop it.
        /// </summary>
        private AudioSource lastIdleSoundCache;
        /// <summary>
        /// Set by SetIdleSoundIntervals; Update ticks idle sounds only once it is true.
        /// </summary>
        private bool idleTimeSetFromConfig;
        private bool isAttackSoundShooterType;

        public bool isEnemySound2D = false;
        /// <summary>
        /// When true, idle sounds tick only while the enemy heads to a move point outside
        /// close-attack range; when false, they tick on every active frame.
        /// </summary>
        private bool idleSoundOnWayToPlayer = false;

        /// <summary>
        /// Pooled enemies are expected to be initialized by OnPoolInit before they are activated.
        /// Reaching Awake uninitialized therefore logs an error and falls back to Init plus
        /// OnBeforeActivate here. Rigid components are reset on every Awake either way.
        /// </summary>
        protected virtual void Awake()
        {
            if (!this.isInit)
            {
                Debug.LogError("Init z Awake by se neměl provolat u poolovaných enemáků. Je prefab deaktivovaný?");
                this.Init();
                this.OnBeforeActivate();
            }
            else
            {

            }

            this.damageHandler.ResetRigidComponents();
        }

        private bool isInit;
        /// <summary>
        /// Does its work once per pool use; a repeated call only logs and returns until
        /// OnReturnToPool clears isInit. The controllers are created before InitFromConfig because
        /// it writes the config speeds, offset and radius into movementController. isInit is set
        /// only after all of this has run.
        /// </summary>
        public void Init()
        {
            if (this.isInit)
            {
                Debug.Log(gameObject.name + "Init already " + Time.time);
                return;
            }
            this.activityStart = Time.time + 3;
            this.debugActions = false;
            this._animator = GetComponent<Animator>();
            damageHandler = this.GetComponent<CMainDamageHandler>();



            CAssert.IsAssigned(this._animator);
            CAssert.IsAssigned(this.damageHandler);

            // Ragdoll enemies need the pelvis reference for the stillness check after death.
            if (this.damageHandler.hasRagdoll)
            {
                CAssert.IsAssigned(this.pelvis);
            }

            this.animatorController = new CEnemyAnimatorController(this._animator, this, this.transform);
            this.movementController = new CEnemyMovementController(this);
            this.audioHandle = new CAudioHandle(this.gameObject);
            this.idleSoundTimer = 0;
            this.InitFromConfig();
            this.isInit = true;
        }

        public virtual void OnAfterStartMovement() { }
        public virtual void OnMove(float pValue) { }
        public virtual void HasReachedMovepointAction() { }

        /// <summary>
        /// Called after OnBeforeActivate has chosen the agent type. It turns the animator back on,
        /// reinitializes the damage handler, and configures the NavMeshAgent from the values
        /// InitFromConfig stored in movementController. Die and OnReturnToPool destroy the agent,
        /// so it is re-added here if missing.
        /// </summary>
        public void OnAfterActivate()
        {
            this._animator.enabled = true;

            if (this.autoResetAnimator)
            {
                this.animatorController.ResetAnimatorValues(true);
            }

            this.damageHandler.Init();

            if (this.GetComponent<NavMeshAgent>() == null)
            {
                this.gameObject.AddComponent<NavMeshAgent>();
            }
            this.movementController.navMeshAgent = this.GetComponent<NavMeshAgent>();
            this.movementController.navMeshAgent.speed = this.movementController.walkSpeed;
            this.movementController.navMeshAgent.radius = this.movementController.navmeshRadius;
            this.movementController.navMeshAgent.baseOffset = this.movementController.baseOffset;
            this.movementController.navMeshAgent.enabled = true;
            this.movementController.playerTransform = CSingleton<CGameController>.Instance.playerController.transform;
            this.movementController.ChangeState(true);


            // The agent is left stopped with zero movement, and Update starts moving it once
            // activityStart has passed. Off the NavMesh, isStopped is not touched, since Unity
            // only allows it on an agent placed on a NavMesh.
            if (this.movementController.navMeshAgent.isOnNavMesh)
            {
                this.movementController.navMeshAgent.isStopped = true;
                this.movementController.SetMove(0);
            }
            else
            {
                Debug.Log("not isOnNavMesh");
            }
            this.OnAfterActivateAction();
        }

        protected virtual void OnAfterActivateAction() { }

        int navmeshAgentId;
        /// <summary>
        /// Resets per-spawn state before activation. A random 0 to 2 second start delay staggers
        /// when enemies begin acting, and the standing, alive, not-moving and one-time close-range
        /// flags are cleared.
        /// </summary>
        public void OnBeforeActivate()
        {
            float startDelay = UnityEngine.Random.Range(0f, 2f);
            this.activityStart = Time.time + startDelay;
            this.isStanding = true;
            this.isChangingState = false;
            this.isAlive = true;
            this.movementController.isMoving = false;
            this.closeToAttackRangeActionDone = false;

            if (this.GetComponent<NavMeshAgent>() == null)
            {
                this.gameObject.AddComponent<NavMeshAgent>();
            }

            CNavmeshManager navmeshManager = CSingleton<CGameController>.Instance.mapController.navmeshManager;
            if (navmeshManager != null)
            {
                // The manager receives the previous agent type id and the config navmesh radius
                // and returns the agent type to use; without a manager, agent type 0 is used.
                this.navmeshAgentId = navmeshManager.GetMostSuitableSurfaceAgentId(this.navmeshAgentId, this.GetEnemyConfig().navmeshRadius);
                this.gameObject.GetComponent<NavMeshAgent>().agentTypeID = navmeshAgentId;
            }
            else
            {
                Debug.LogError("navmeshmanager not assigned!");
                this.gameObject.GetComponent<NavMeshAgent>().agentTypeID = 0;
            }

            this.OnBeforeActivateAction();
        }

        protected virtual void OnBeforeActivateAction() { }

        /// <summary>
        /// Copies the CConfigEnemy values for this enemy type into the enemy, its damage handler
        /// and its movement controller, so movementController must already exist. Clearing
        /// isAssigned makes Update re-check every reference on its next frame. InitAction runs last
        /// so overrides see the config values; for example, CEnemyBoss4Hands saves its damage
        /// there.
        /// </summary>
        public void InitFromConfig()
        {
            CConfigEnemy config = this.GetEnemyConfig();
            // The agent's current type id becomes the starting point for OnBeforeActivate's agent
            // type choice.
            if (this.GetComponent<NavMeshAgent>() != null)
            {
                this.navmeshAgentId = this.GetComponent<NavMeshAgent>().agentTypeID;
            }
            else
            {
                Debug.LogError(this.gameObject.name + " has no NavMeshAgent!");
            }


            this.isAssigned = false;
            this.damageHandler = this.GetComponent<CMainDamageHandler>();
            this.damageHandler.LASTHIT_FORCE = config.lastHitForce;
            this.movementController.walkSpeed = config.walkSpeed;
            this.movementController.crawlSpeed = config.crawlSpeed;
            this.movementController.movingSpeed = config.walkSpeed;
            this.movementController.currentMovingSpeed = this.movementController.walkSpeed;
            this.movementController.baseOffset = config.baseOffset;
            this.movementController.navmeshRadius = config.navmeshRadius;
            this.movementController.playerTransform = CSingleton<CGameController>.Instance.playerController.transform;

            this.damage = config.damage;
            this.specialDamage = config.specialDamage;
            this.attackRange = config.attackRange;
            this.closeAttackRange = config.closeAttackRange;
            this.standartAttackRange = config.attackRange;
            this.attackRate = config.attackRate;
            // enemyType is overwritten from the config here, but the config itself was already
            // picked and cached using the earlier enemyType.
            this.enemyType = config.enemyType;
            this.enemyAttackSound = config.attackSound;
            this.enemyIdleSound = config.idleSound;
            this.enemyDeathSound = config.deathSound;
            this.isEnemySound2D = config.enemySound2D;
            this.isAttackSoundShooterType = config.shooterTypeSound;
            this.idleSoundOnWayToPlayer = config.idleSoundOnWayToPlayer;
            this.SetIdleSoundIntervals(config.idleSoundsTimeInterval.minValue, config.idleSoundsTimeInterval.maxValue);
            this.enemyHitForceResistance = config.hitForceResistance;
            this.barrelForceResistance = config.barrelForceResistance;

            this.InitAction();

        }
        public float enemyHitForceResistance;
        public float barrelForceResistance;

        /// <summary>
        /// Runs whenever the object is deactivated, including on return to the pool, so running
        /// coroutines end and rigid components are reset.
        /// </summary>
        private void OnDisable()
        {
            this.StopAllCoroutines();
            this.damageHandler.ResetRigidComponents();
        }

        private bool isAssigned;
        /// <summary>
        /// Runs as a per-frame state machine. It skips dead enemies, verifies references once, and
        /// holds still during idle debugging or before activityStart. It then ticks idle sounds and
        /// either fights inside close-attack range or follows the walk-point chain. At the end of
        /// the chain, autoAttack enemies retarget to the player and others stay put.
        /// </summary>
        private void Update()
        {

            if (!this.isAlive)
            {
                return;
            }

            if (Time.time < 1)
            {
            }


            // Checked only until it succeeds once; until then the enemy logs its missing
            // references and does nothing each frame.
            if (!this.isAssigned)
            {
                if (this.IsAssigned())
                {
                    this.isAssigned = true;
                }
                else
                {
                    LogAssignment();
                    Debug.LogError(this.gameObject.name + " - enemy not assigned yet! time = " + Time.time + " | day = " + CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                    return;
                }
            }

            if (CScriptableSingleton<CConfigDebug>.Instance.idleEnemy || Time.time < this.activityStart)
            {
                this.movementController.SetMove(0);
                return;
            }

            if (this.idleTimeSetFromConfig && !this.idleSoundOnWayToPlayer)
            {
                this.idleSoundTimer += Time.deltaTime;
                this.PlayEnemyIdleSound();
            }

            if (this.movementController.IsCloseToAttackRange()) //in close attack range
            {
                // While close to the player but still targeting a walk point, the chain keeps
                // advancing, so the enemy finishes its route before turning on the player.
                if (this.movementController.target != this.movementController.playerTransform)
                {
                    if (this.movementController.HasReachedMovePoint())
                    {
                        if (this.movementController.currentWalkPoint != null && this.movementController.currentWalkPoint.nextWalkPoint != null)
                        {
                            this.movementController.ChangeTarget(this.movementController.currentWalkPoint.nextWalkPoint.transform, this.movementController.currentWalkPoint.nextWalkPoint);
                        }
                        else
                        {
                            //at endpoint
                            if (this.autoAttack)
                            {
                                this.movementController.ChangeTarget(this.movementController.playerTransform);
                            }
                        }
                    }
                }

                // Inside attack range the enemy attacks only when it is already prepared and the
                // randomized cooldown has passed; otherwise it starts preparing. Either way it
                // then stops walking.
                if (this.movementController.IsInAttackRange())
                {
                    if (this.isPreparedForAttack && this.IsReadyToAttack())
                    {
                        this.Attack();
                    }
                    else
                    {
                        this.PrepareForAttack();
                    }

                    if (this.movementController.isMoving)
                    {
                        this.movementController.SetMove(0);
                    }

                    // Attack clears isPreparedForAttack, so this re-prepares in the same frame and
                    // blends back into the attack layer while the cooldown runs.
                    if (!this.isPreparedForAttack)
                    {
                        this.PrepareForAttack();
                    }
                }
                else
                {
                    // Between close range and attack range, the one-time close-range hook fires
                    // and the enemy keeps closing in.
                    this.CloseToAttackRangeAction();
                    this.movementController.MoveToPlayer();
                }
            }
            else
            {
                if (this.movementController.HasReachedMovePoint())
                {
                    if (this.movementController.currentWalkPoint != null && this.movementController.currentWalkPoint.nextWalkPoint != null)
                    {
                        this.movementController.ChangeTarget(this.movementController.currentWalkPoint.nextWalkPoint.transform, this.movementController.currentWalkPoint.nextWalkPoint);
                    }
                    else
                    {
                        //at endpoint
                        if (this.autoAttack)
                        {
                            this.movementController.ChangeTarget(this.movementController.playerTransform);
                        }
                    }
                }
                else
                {
                    // Not yet at the move point: keep moving, and tick idle sounds here when they
                    // are meant only for the approach.
                    this.movementController.MoveToPlayer();
                    if (this.idleTimeSetFromConfig && this.idleSoundOnWayToPlayer)
                    {
                        this.idleSoundTimer += Time.deltaTime;
                        this.PlayEnemyIdleSound();
                    }
                }
            }
        }

        protected virtual void InitAction() { }

        /// <summary>
        /// Looks up the config for enemyType on the first call and caches it; later changes to
        /// enemyType do not refresh it.
        /// </summary>
        public CConfigEnemy GetEnemyConfig()
        {
            if (this.enemyConfig == null)
            {
                this.enemyConfig = CSingleton<CZombieKiller>.Instance.GetEnemyConfig(this.enemyType);
            }

            return this.enemyConfig;
        }

        /// <summary>
        /// Plays a directional flinch. Hit is raised and then lowered by the call with 0.1F, and
        /// Hit_x/Hit_y are set toward the hit side with HIT_TIME. A left-arm hit gives (-1, 0), a
        /// right-arm hit (1, 0), head or upper body (0, 1), lower body or legs (0, -1), and
        /// anything else (0, 0).
        /// </summary>
        public void RecieveHit(EBodyPart pBodyPart, int pDamage)
        {
            if (!this.reactsOnHit)
            {
                return;
            }

            // A dead enemy without a ragdoll ignores hits; with a ragdoll the method continues and
            // still sets the animator parameters.
            if (!this.isAlive)
            {
                if (!this.damageHandler.hasRagdoll)
                {
                    return;
                }
                else
                {
                    //jen ragdoll
                }
            }

            this.animatorController.SetAnimatorBool("Hit", true);
            this.animatorController.SetAnimatorBool("Hit", false, 0.1F);
            switch (pBodyPart)
            {
                default:
                    {
                        Debug.Log("! wrong pBodyPart");
                        this.animatorController.SetAnimatorFloat("Hit_x", 0, HIT_TIME);
                        this.animatorController.SetAnimatorFloat("Hit_y", 0, HIT_TIME);
                        break;
                    }

                case EBodyPart.Head:
                case EBodyPart.Head2:
                case EBodyPart.Body:
                    {
                        this.animatorController.SetAnimatorFloat("Hit_x", 0, HIT_TIME);
                        this.animatorController.SetAnimatorFloat("Hit_y", 1, HIT_TIME);
                        break;
                    }

                case EBodyPart.L_Arm:
                case EBodyPart.L_Hand:
                    {
                        this.animatorController.SetAnimatorFloat("Hit_x", -1, HIT_TIME);
                        this.animatorController.SetAnimatorFloat("Hit_y", 0, HIT_TIME);
                        break;
                    }

                case EBodyPart.R_Arm:
                case EBodyPart.R_Hand:
                    {
                        this.animatorController.SetAnimatorFloat("Hit_x", 1, HIT_TIME);
                        this.animatorController.SetAnimatorFloat("Hit_y", 0, HIT_TIME);
                        break;
                    }

                case EBodyPart.Body2:
                case EBodyPart.L_Thight:
                case EBodyPart.L_Leg:
                case EBodyPart.R_Thight:
                case EBodyPart.R_Leg:
                    {
                        this.animatorController.SetAnimatorFloat("Hit_x", 0, HIT_TIME);
                        this.animatorController.SetAnimatorFloat("Hit_y", -1, HIT_TIME);
                        break;
                    }

            }

            // Subclass hook that runs after the flinch parameters are set; it is skipped whenever
            // the hit is ignored.
            this.HitAction();
        }

        protected virtual void HitAction() { }

        public virtual void OnEndMiniGame(bool pResult) { }
        public virtual void OnAfterMiniGameWin() { }
        public virtual void OnAfterMiniGameLose() { }

        /// <summary>
        /// Runs only once, because later calls find isAlive already false. It stops the idle sound,
        /// plays the death sound, and updates kill statistics, achievements (plus a bonus-level
        /// one) and the announcer. It then marks the enemy dead, tells the enemy manager unless the
        /// testEnemy debug flag is on, and hands the body to AfterDeathAction.
        /// </summary>
        public void Die()
        {
            if (!isAlive)
            {
                return;
            }

            this.PlayEnemyDeathSound();

            CSingleton<CGameController>.Instance.playerController.gameplayAnalyzer.EnemiesKilled++;
            CSingleton<CZombieKiller>.Instance.googlePlayServices.UnlockAchievement("ACHIEVEMENT_ID_ENEMY_DOWN");
            if (CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Bonus)
            {
                CSingleton<CZombieKiller>.Instance.googlePlayServices.IncrementAchievement("ACHIEVEMENT_ID_ENEMY_DOWN_IN_BONUS_LEVEL", 1);

            }

            CSingleton<CGameController>.Instance.gameAnnouncer.AddKill();

            if (this.isBoss)
            {
                this.damageHandler.BossDiedFX();
            }

            this.isAlive = false;
            this.movementController.isMoving = false;

            this.deathTime = Time.time;
            // Unity's Destroy takes effect at the end of the frame, so AfterDeathAction can still
            // disable this agent later in the same call.
            Destroy(this.movementController.navMeshAgent);
            if (!CScriptableSingleton<CConfigDebug>.Instance.testEnemy)
            {
                CSingleton<CGameController>.Instance.enemyManager.OnEnemyKilled(this);
            }
            // Layer 2 goes to weight 0, with 1 as the blend-time argument, before the Dead bool is
            // raised.
            this.animatorController.SetAnimatorLayer(2, 0, 1);
            this.animatorController.SetAnimatorBool("Dead", true);
            this.AfterDeathAction();
        }

        /// <summary>
        /// Ragdoll enemies stop the animator so physics moves the body. Others zero layers 2 to 4,
        /// set layer 1 to full weight at once, and make the rigidbody kinematic so physics does not
        /// move the body. Both then start stillness polling with up to DEATH_DURATION checks.
        /// </summary>
        protected virtual void AfterDeathAction()
        {
            this.movementController.navMeshAgent.enabled = false;


            if (this.damageHandler.hasRagdoll)
            {
                this.animatorController.StopAllAnimations();
                this._animator.enabled = false;
            }
            else
            {
                this.animatorController.SetAnimatorLayer(2, 0, 0);
                this.animatorController.SetAnimatorLayer(3, 0, 0);
                this.animatorController.SetAnimatorLayer(4, 0, 0);
                this.animatorController.SetAnimatorLayer(1, 1, 0);

                this.damageHandler.rigidBody.isKinematic = true;
            }

            this.CheckIfIsDeadAndStill((int)DEATH_DURATION);
        }

        /// <summary>
        /// Animation-end callback that runs a single stillness check. If the body moved since the
        /// last check, it fades one check later regardless.
        /// </summary>
        public virtual void animation_OnAnimDeathEnd()
        {
            this.CheckIfIsDeadAndStill(1);
        }


        /// <summary>
        /// Polls once per second, via Timer with a 1 second argument, until the body lies still or
        /// the count runs out, then fades it. With pNumCall at 0 it fades at once. Otherwise it
        /// fades if the pelvis (or root) moved less than 0.1 since the last check, or else stores
        /// the position and reschedules with pNumCall - 1. For example, starting at 5 on a body
        /// that keeps sliding, the checks at 0 to 4 seconds all see movement and the call at 5
        /// seconds fades it. The custom FadeOut is used only when both extra arguments are
        /// positive.
        /// </summary>
        protected void CheckIfIsDeadAndStill(int pNumCall, float pNegativeYmove = 0, float pFadeDuration = 0)
        {
            if (pNumCall == 0)
            {
                if (pNegativeYmove > 0 && pFadeDuration > 0)
                {
                    this.damageHandler.FadeOut(pNegativeYmove, pFadeDuration);
                }
                else
                {
                    this.damageHandler.FadeOut();
                }

                return;
            }

            Vector3 deadPosition = this.pelvis != null ? this.pelvis.transform.position : this.transform.position;
            if (Vector3.Distance(this.lastDeadPosition, deadPosition) < 0.1F)
            {
                if (pNegativeYmove > 0 && pFadeDuration > 0)
                {
                    this.damageHandler.FadeOut(pNegativeYmove, pFadeDuration);
                }
                else
                {
                    this.damageHandler.FadeOut();
                }
            }
            else
            {
                this.lastDeadPosition = deadPosition;
                this.Timer(() =>
                {
                    this.CheckIfIsDeadAndStill(pNumCall - 1, pNegativeYmove, pFadeDuration);
                }, 1f);
            }
        }

        /// <summary>
        /// The base version only sets the once-per-spawn flag. Overrides can run a one-time action
        /// on first entering close range by checking the same flag.
        /// </summary>
        protected virtual void CloseToAttackRangeAction()
        {
            if (closeToAttackRangeActionDone)
            {
                return;
            }

            closeToAttackRangeActionDone = true;
        }

        /// <summary>
        /// Does nothing when already prepared, so Update can call it every frame while in attack
        /// range.
        /// </summary>
        private void PrepareForAttack()
        {
            if (this.isPreparedForAttack)
            {
                return;
            }

            this.PrepareForAttackAction();
        }

        /// <summary>
        /// Turns to face the player, blends the attack layer (3) to full weight over
        /// prepareAttackDuration, and marks the enemy prepared so Attack may fire.
        /// </summary>
        protected virtual void PrepareForAttackAction()
        {
            if (this.isPreparedForAttack)
            {
                return;
            }

            this.movementController.TurnToPlayer(1f);

            this.animatorController.SetAnimatorLayer(3, 1, this.prepareAttackDuration);

            this.isPreparedForAttack = true;

        }

        /// <summary>
        /// Returns unless pAuto matches autoAttack, and Update passes the default true. It raises
        /// the Attack bool, lets the subclass pick an attack variant through UseAttackType,
        /// schedules the next attack and clears the prepared flag.
        /// </summary>
        protected void Attack(bool pAuto = true)
        {
            if (this.autoAttack != pAuto)
            {
                return;
            }

            this.animatorController.SetAnimatorBool("Attack", true);

            if (this.simpleAttack)
            {
                this.animatorController.SetAnimatorBool("Attack", false, 0.1F);
            }

            this.UseAttackType();

            this.SetNextAttack();
            this.isPreparedForAttack = false;
        }

        /// <summary>
        /// Overload without arguments that keeps the hit throttle on.
        /// </summary>
        protected void HitPlayer()
        {
            this.HitPlayer(false);
        }

        /// <summary>
        /// Deals damage only while alive. Unless pForce is true, a hit that comes within a third of
        /// attackRate of the last one is dropped; with attackRate 1.5, a second hit within 0.5
        /// seconds does nothing. After the hit and HitPlayerAction, an enemy that is too close is
        /// pushed away from the player with force 100 when pushEnemyBack is on.
        /// </summary>
        protected void HitPlayer(bool pForce)
        {
            if (!this.isAlive)
            {
                if (CScriptableSingleton<CConfigDebug>.Instance.debug)
                {
                    Debug.Log("enemy already died and cant hit player");
                }
                return;
            }

            if (!pForce && Time.time - this.lastHitPlayer < (this.attackRate / 3))
            {
                return;
            }

            this.lastHitPlayer = Time.time;

            this.PlayEnemyAttackSound();

            CSingleton<CGameController>.Instance.playerController.RecieveHit(this.damage, this.transform);

            this.HitPlayerAction();

            if (this.movementController.IsTooClose() && this.pushEnemyBack)
            {
                Vector3 pushPush = (this.transform.position - this.movementController.playerTransform.position);
                int force = 100;
                this.damageHandler.PushBody((pushPush).normalized * force);
            }
        }


        protected virtual void HitPlayerAction() { }

        /// <summary>
        /// Stores the idle sound interval and draws the first wait from it. On bonus levels both
        /// bounds are doubled, so a 4 to 8 second interval becomes 8 to 16. Setting
        /// idleTimeSetFromConfig lets Update start ticking idle sounds.
        /// </summary>
        private void SetIdleSoundIntervals(float pMinIdleTime, float pMaxIdleTime)
        {
            this.minTimeOfNextIdleSound = pMinIdleTime;
            this.maxTimeOfNextIdleSound = pMaxIdleTime;

            if (CSingleton<CGameController>.Instance.levelController.GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).levelType == ELevelType.Bonus)
            {
                this.minTimeOfNextIdleSound = this.minTimeOfNextIdleSound*2f;
                this.maxTimeOfNextIdleSound  = this.maxTimeOfNextIdleSound*2f;
            }

            this.nextIdleSoundTime = UnityEngine.Random.Range(this.minTimeOfNextIdleSound, this.maxTimeOfNextIdleSound);
            this.idleTimeSetFromConfig = true;
        }

        /// <summary>
        /// Randomizes the cooldown by up to half a second either way: attackRate 2 gives a next
        /// attack between 1.5 and 2.5 seconds from now.
        /// </summary>
        private void SetNextAttack()
        {
            this.nextAttack = Time.time + this.attackRate + UnityEngine.Random.Range(-ATTACK_RATE_DEVIATION, ATTACK_RATE_DEVIATION);
        }

        protected virtual void UseAttackType() { }

        /// <summary>
        /// Both the cooldown and the spawn start delay must have passed.
        /// </summary>
        private bool IsReadyToAttack()
        {
            return Time.time > this.nextAttack && Time.time > this.activityStart;
        }
        
        /// <summary>
        /// BossWorm gets no attack sound from here. Other types play a 2D sound or a positional 3D
        /// one through audioHandle, depending on isEnemySound2D.
        /// </summary>
        private void PlayEnemyAttackSound() {
            if (this.isAttackSoundShooterType)
            {
            }
        
            if (this.isEnemySound2D)
            {
                if (this.enemyType != EEnemyType.BossWorm)
                {
                    CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound2D(this.enemyAttackSound);
                }
            }
            else
            {
                if (this.enemyType != EEnemyType.BossWorm)
                {
                    CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(this.enemyAttackSound, this.audioHandle);
                }
            }
        }
        
        /// <summary>
        /// Fires when the idleSoundTimer that Update accumulates reaches the current threshold. It
        /// then resets the timer and draws a new threshold between the min and max interval, so
        /// sounds come at random gaps within that range.
        /// </summary>
        private void PlayEnemyIdleSound() {
            if (this.idleSoundTimer >= this.nextIdleSoundTime)
            {
                this.idleSoundTimer = 0f;
                this.nextIdleSoundTime = UnityEngine.Random.Range(this.minTimeOfNextIdleSound, this.maxTimeOfNextIdleSound);
                
                if (this.isEnemySound2D)
                {
                    this.lastIdleSoundCache = CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyIdleSound2D(this.enemyIdleSound);
                }
                else
                {
                    this.lastIdleSoundCache = CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyIdleSound3D(this.enemyIdleSound, this.audioHandle);
                }   
            }
        }

        /// <summary>
        /// Cuts off a still-playing idle sound before the death sound starts.
        /// </summary>
        private void PlayEnemyDeathSound() {

            if (this.lastIdleSoundCache != null)
            {
                this.lastIdleSoundCache.Stop();
            }

            if (this.isEnemySound2D)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyDeathSound2D(this.enemyDeathSound);
            }
            else  
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyDeathSound3D(this.enemyDeathSound, this.audioHandle);
            }
        }


        /// <summary>
        /// Prints each reference that IsAssigned checks, alongside the unassigned-enemy error in
        /// Update.
        /// </summary>
        private void LogAssignment()
        {
            Debug.Log("" + this.animatorController + " -- " + this.animatorController.IsAssigned());
            Debug.Log("" + this.movementController + " -- " + this.movementController.IsAssigned());
            Debug.Log(this.movementController.playerTransform);
            Debug.Log(this._animator);
            Debug.Log(this.damageHandler);

        }

        /// <summary>
        /// True only when both controllers exist and report themselves assigned, the player
        /// transform is known, and the animator and damage handler are set.
        /// </summary>
        private bool IsAssigned()
        {
            return this.animatorController != null
                && this.animatorController.IsAssigned()
                && this.movementController != null
                && this.movementController.IsAssigned()
                && this.movementController.playerTransform != null
                && this._animator != null
                && this.damageHandler != null;
        }


        public override string ToString()
        {
            string debug = this.enemyType.ToString() + "|" + this.name + "\n";
            debug += this.transform.position;

            return debug;
        }

        /// <summary>
        /// Init does its work only while isInit is false, which OnReturnToPool ensures for every
        /// reuse.
        /// </summary>
        public virtual void OnPoolInit()
        {
            this.Init();
        }

        /// <summary>
        /// Clears isInit so the next Init rebuilds the controllers and reloads the config. It also
        /// cancels tweens on the object, resets the animator values and destroys the NavMeshAgent,
        /// which OnBeforeActivate and OnAfterActivate add back. Finally it deactivates the object,
        /// which runs OnDisable.
        /// </summary>
        public void OnReturnToPool()
        {
            this.isInit = false;
            LeanTween.cancel(this.gameObject);
            if (this.animatorController != null)
            {
                this.animatorController.ResetAnimatorValues(false);
            }

            if (this.movementController != null && this.movementController.navMeshAgent != null)
            {
                Destroy(this.movementController.navMeshAgent);
            }

            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Caches the pool id component each time the enemy is taken from the pool.
        /// </summary>
        public virtual void OnGetFromPool()
        {
            this.poolId = this.GetComponent<CEnemiesPoolId>();
        }
    }
}
