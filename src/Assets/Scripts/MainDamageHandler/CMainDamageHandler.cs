/*
 * Keeps an enemy's total health and drives the physics reaction to its hits: it lowers health,
 * updates an optional health bar, and either forwards the hit to the enemy script or kills the
 * enemy. Awake caches the enemy script and body, and lists the partial handlers for each body
 * part. Init then has to run on each spawn to reset health from the enemy config and switch the
 * ragdoll back to kinematic. PushBody and EndPush share lastDamageTime and estimatedEndPushTime,
 * using delayed timers to keep the main body non-kinematic only while a push lasts. Death enables
 * ragdoll physics, and FadeOut sinks the body before returning it to the enemy pool.
 */
using SolvoTix;

using System.Collections.Generic;
using System;

using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Centrální jednotka pro příjmání a rozdělování sil a dědiců damage -- umístěno na zombiejka
    /// </summary>
	public class CMainDamageHandler : CExtendedMonoBehaviour
	{
        /// <summary>
        /// Torque used by the last-hit branch of PushBody for bodies without a ragdoll.
        /// </summary>
        private const int SPIN_CONST = 10;

        /// <summary>
        /// Default length in seconds of the FadeOut tween.
        /// </summary>
        public const float FADE_DURATION = 2f;
        /// <summary>
        /// Default distance FadeOut lowers the enemy on its local Y axis.
        /// </summary>
        public const float FADE_Y_NEGATIVE_MOVE = 2f;

        /// <summary>
        /// Multiplier in the overlapping-push reduction, so a reduced push is always divided by at
        /// least 2.
        /// </summary>
        private const int PUSH_FORCE_REDUCTION = 2;

        #region VARIABLES

        
        [Tooltip("Maximální životy")]
        [SerializeField]
        private int maxHealth = 0;

        /// <summary>
        /// Lowered directly by both damage methods and may go below zero; reset from the config in
        /// InitHealth.
        /// </summary>
        [SerializeField]
        private int currentHealth;

        [Tooltip("Všechny prvky použité v Ragdoll, co na sobě mají RigidBody. Při přechodu mezi Animator a Ragdoll je třeba vyp/zap isKinematoc a useGravity.")]
        [SerializeField]
        private List<Rigidbody> rigidComponents = new List<Rigidbody>();

        [SerializeField]
        public bool hasRagdoll;

        [NonSerialized]
        public CEnemyBase enemyScript;

        [SerializeField]
        public Rigidbody rigidBody;

        [SerializeField]
        public CPartialDamageHandler pdh_Head;

        [Tooltip("Např. BossDoubleDoctor má 2 hlavy.")]
        [SerializeField]
        public CPartialDamageHandler pdh_Head2;

        [SerializeField]
        public CPartialDamageHandler pdh_Body = null;

        [Tooltip("Např. boss butcher má 2 těla.")]
        [SerializeField]
        public CPartialDamageHandler pdh_Body2;

        [SerializeField]
        private CPartialDamageHandler pdh_L_Arm = null;

        [SerializeField]
        private CPartialDamageHandler pdh_L_Hand = null;

        [SerializeField]
        private CPartialDamageHandler pdh_L_Thight = null;

        [SerializeField]
        private CPartialDamageHandler pdh_L_Leg = null;

        [SerializeField]
        private CPartialDamageHandler pdh_R_Arm = null;

        [SerializeField]
        private CPartialDamageHandler pdh_R_Hand = null;

        [SerializeField]
        private CPartialDamageHandler pdh_R_Thight = null;

        [SerializeField]
        private CPartialDamageHandler pdh_R_Leg = null;

        [Tooltip("Nepovinné. Healthbar nad enemákem.")]
        [SerializeField]
        private CHealthBar healthBar;

        [Tooltip("U bosse povinné. Pozice, ze které bude stříkat extra krev po smrti.")]
        [SerializeField]
        private Transform deathBloodPosition;

        private List<CPartialDamageHandler> partialhandlers = new List<CPartialDamageHandler>();

        private bool hasHealthBar = false;

        /// <summary>
        /// Declared but not read or written by any method here.
        /// </summary>
        private Vector3 forceStack = Vector3.zero;

        /// <summary>
        /// Scales the extra upward-tilted impulse added to a last-hit push; 2 adds twice the push
        /// magnitude again.
        /// </summary>
        [SerializeField]
        public float LASTHIT_FORCE = 2f;

        /// <summary>
        /// Time.time of the latest PushBody call; EndPush and the force reduction measure push
        /// windows from it.
        /// </summary>
        private float lastDamageTime;
        #endregion

        #region GETTERS&SETTERS

        public int MaxHealth()
        {
            return maxHealth;
        }

        public int CurrentHealth()
        {
            return currentHealth;
        }

        #endregion

        #region INIT

        /// <summary>
        /// Parallel to rigidComponents by index; filled by the first ResetRigidComponents call and
        /// read back by later calls.
        /// </summary>
        private List<Quaternion> rigidComponentsOrigRotation = new List<Quaternion>();
        private List<Vector3> rigidComponentsOrigPosition = new List<Vector3>();

        private void Awake()
        {
            // Both components are required on the same GameObject; the asserts below check it.
            enemyScript = GetComponent<CEnemyBase>();
            rigidBody = GetComponent<Rigidbody>();

            CAssert.IsAssigned(rigidBody);
            CAssert.IsAssigned(enemyScript);

            if (deathBloodPosition == null)
            {
                // Without an explicit position, blood spawns at the body part, or at the head when
                // no body handler is assigned.
                deathBloodPosition = pdh_Body ? pdh_Body.transform : pdh_Head.transform;
            }
            CAssert.IsAssigned(deathBloodPosition);

            // Unassigned slots are added as null too, so InitParts has to skip nulls.
            partialhandlers.Add(pdh_Head);
            partialhandlers.Add(pdh_Head2);
            partialhandlers.Add(pdh_Body);
            partialhandlers.Add(pdh_Body2);

            partialhandlers.Add(pdh_L_Arm);
            partialhandlers.Add(pdh_L_Hand);
            partialhandlers.Add(pdh_L_Leg);
            partialhandlers.Add(pdh_L_Thight);

            partialhandlers.Add(pdh_R_Arm);
            partialhandlers.Add(pdh_R_Hand);
            partialhandlers.Add(pdh_R_Leg);
            partialhandlers.Add(pdh_R_Thight);
        }

        /// <summary>
        /// Runs after Awake, on each spawn, because it depends on the cached enemyScript and
        /// handler list.
        /// </summary>
        public void Init()
        {
            // Ragdoll parts start kinematic with gravity off, and the main body starts kinematic
            // until a push frees it.
            SetRigidBodyState(true);
            ResetForces();

            if (healthBar != null)
            {
                hasHealthBar = true;
                healthBar.Activate(true);
            }

            InitHealth(enemyScript.GetEnemyConfig());
            InitParts();
        }
        #endregion

        #region Push

        /// <summary>
        /// Applies pForce as an impulse and keeps the main body non-kinematic for up to 2 seconds.
        /// Pushes that overlap an earlier one are weakened. With pLastHit the push is tilted upward
        /// and also goes into the ragdoll.
        /// </summary>
        public void PushBody(Vector3 pForce, bool pLastHit = false)
        {
            if (debugHit)
            {
                Debug.Log("------------------------------------");
                Debug.Log("PUSH " + pForce.magnitude + " | " + Time.time + " " + pLastHit);
            }

            // Static enemies ignore all pushes.
            if (enemyScript.isStatic)
                return;

            if (CScriptableSingleton<CConfigDebug>.Instance.testEnemy)
            {
                pForce = (Vector3.forward + Vector3.up) * 100;
            }

            if (enemyScript.isAlive || pLastHit)
            {
                // A last hit on an enemy without a ragdoll only freezes the body and applies no
                // force.
                if (pLastHit  && !hasRagdoll)
                {
                    rigidBody.isKinematic = true;
                    return;
                }
                else
                {
                    rigidBody.isKinematic = false;
                }
            }

            // Downward components are dropped so a push never drives the enemy into the ground.
            if (pForce.y < 0)
            {
                pForce.y = 0;
            }

            // Push length grows with strength, capped at 2 s; a magnitude of 150 gives 1.5 s, and
            // 300 or more gives 2 s.
            var duration = Mathf.Min(2f, (pForce.magnitude / 100));

            // A push that ends later than any pending one just extends the window and keeps its
            // full force.
            if (Time.time + duration > estimatedEndPushTime)
            {
                estimatedEndPushTime = Time.time + duration;
            }
            else if (!enemyScript.isAlive && Time.time == lastDamageTime)
            {
                // A dead enemy hit again in the same frame has its force divided by at least 2.
                var reduction = Mathf.Max(lastDamageTime + duration - Time.time, 1) * PUSH_FORCE_REDUCTION;
                pForce /= reduction;
            }
            else if (Time.time < lastDamageTime + duration && Time.time != lastDamageTime)
            {
                // A hit inside the previous push window is divided by (remaining time, at least 1)
                // × 2; last hit at 10 s, duration 1.5, now 10.5 gives max(1.0, 1) × 2 = 2, so the
                // force is halved.
                var reduction = Mathf.Max(lastDamageTime + duration - Time.time, 1) * PUSH_FORCE_REDUCTION;
                pForce /= reduction;
            }

            if (pLastHit)
            {
                // Tilts the push direction toward up. For a push of (10,0,0), (2·up + dir)/2
                // normalized is about (0.45,0.89,0), and adding it × 10 × LASTHIT_FORCE(2) gives
                // about (18.9,17.9,0).
                var lastFel = ((2f * Vector3.up + pForce.normalized) / 2f).normalized;
                pForce += lastFel * pForce.magnitude * LASTHIT_FORCE;

                if (hasRagdoll)
                {
                    PushRagDoll(pForce, true);
                }
                else
                {
                    rigidBody.AddTorque(Vector3.left * SPIN_CONST);
                }

                // After a last hit the main body is frozen again once the push duration passes,
                // with no EndPush check.
                this.Timer(delegate
                {
                    rigidBody.isKinematic = true;
                }, duration);
            }

            lastDamageTime = Time.time;

            // Dead enemies hit again move only their ragdoll parts, at full force. Otherwise the
            // main body gets the impulse, including on a last hit.
            if (!enemyScript.isAlive && !pLastHit)
            {
                if (debugHit)
                {
                    Debug.Log("PushRagDoll " + pForce.magnitude);
                }

                PushRagDoll(pForce, false);
            }
            else
            {
                rigidBody.AddForce(pForce, ForceMode.Impulse);
                if (debugHit)
                {
                    Debug.DrawRay(transform.position, pForce, Color.yellow, 1f);
                }
                if (!pLastHit) 
                {
                    // Non-lethal pushes schedule EndPush to freeze the body once no newer push is
                    // active.
                    this.Timer(delegate
                        {
                            EndPush(duration);
                        }, duration);
                }
            }
        }

        /// <summary>
        /// Refreezes the main body once the push window has ended. If a newer hit moved
        /// lastDamageTime, it rechecks after half the duration. Push at 0 s for 2 s, then a hit at
        /// 1.5 s for 1 s: at 2 s, 2.1 &lt; 2.5, so it waits 1 s more; at 3 s it passes both checks
        /// and resets.
        /// </summary>
        private void EndPush(float pDuration)
        {
            if (Time.time + 0.1f < lastDamageTime + pDuration)
            {
                this.Timer(delegate
                {
                    EndPush(pDuration/2);
                }, pDuration/2);
                return;
            }

            // Another push may still be running until estimatedEndPushTime; its own EndPush will
            // do the reset.
            if(Time.time < estimatedEndPushTime)
                return;
           
            ResetForces();
        }

        #endregion

        /// <summary>
        /// Lowers health without any push or blood effect. A surviving enemy gets the hit forwarded
        /// to its script with the body part; a killed one does not.
        /// </summary>
        public void RecieveDamage(EBodyPart pBodyPart, int pDamage)
        {
            currentHealth -= pDamage;
            // Only logs negative damage; the value has already been applied, so negative damage
            // raises health.
            CheckDamage(pDamage);

            if (hasHealthBar)
            {
                healthBar.UpdateHealthBar(GetHealthPercentage());
            }

            // The debug flag keeps the enemy alive at zero or negative health, so it keeps
            // receiving hits.
            if (currentHealth <= 0 && !CScriptableSingleton<CConfigDebug>.Instance.dontKillEnemy)
            {
                Die();
            }
            else
            {
                enemyScript.RecieveHit(pBodyPart, pDamage);
            }
        }

        /// <summary>
        /// Handles a hit with a direction and force. The enemy is pushed opposite to
        /// normalizedDirectionalVectorHit, and a barrel hit is weakened by the enemy's barrel
        /// resistance.
        /// </summary>
        public void ReceiveDamageFromHittableObject(int pDamage, Vector3 normalizedDirectionalVectorHit = default, float hitForce = 0, bool damageFromBarrel = false)
        {
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(EGameEnemyAttackSounds.BloodSplash, enemyScript.audioHandle);
            PlayBloodEffectXTimes(2);
            Vector3 pushForce;
            if (damageFromBarrel)
            {
                // Resistance is subtracted and clamped at 0; force 30 against resistance 40 gives
                // no push.
                var finalHitForce = hitForce - enemyScript.barrelForceResistance;
                if (finalHitForce <= 0)
                    finalHitForce = 0;

                pushForce = -normalizedDirectionalVectorHit * finalHitForce;
            }
            else
            {
                pushForce = -normalizedDirectionalVectorHit * hitForce;
            }

            currentHealth -= pDamage;
            CheckDamage(pDamage);
            CSingleton<CGameController>.Instance.hud.evaluationController.AddHitsStat();

            if (hasHealthBar)
            {
                healthBar.UpdateHealthBar(GetHealthPercentage());
            }

            // On death all body parts take overwhelming damage without statistics, using the
            // unreduced hitForce. The last-hit push follows, and Die runs only after both.
            if (currentHealth <= 0 && !CScriptableSingleton<CConfigDebug>.Instance.dontKillEnemy)
            {
                DamageAllBodyParts(99999, false, hitForce, normalizedDirectionalVectorHit);
                PushBody(pushForce, true);
            }
            else
            {
                PushBody(pushForce);
            }

            // Health is checked again after the damage and push calls above.
            if (currentHealth <= 0 && !CScriptableSingleton<CConfigDebug>.Instance.dontKillEnemy)
            {
                Die();
            }
        }

        public void InitParts()
        {
            foreach (var handler in partialhandlers)
            {
                if (handler != null)
                    handler.Init();
            }
        }

        /// <summary>
        /// The first call records each ragdoll part's local pose. Later calls restore it, so the
        /// first call must happen while the ragdoll is at rest and the list has not changed length.
        /// </summary>
        public void ResetRigidComponents()
        {
            if (rigidComponentsOrigRotation.Count == 0)
            {
                foreach (var rigidComponent in rigidComponents)
                {
                    rigidComponentsOrigRotation.Add(rigidComponent.transform.localRotation);
                    rigidComponentsOrigPosition.Add(rigidComponent.transform.localPosition);
                }
            }
            else
            {
                for (int i = 0; i < rigidComponentsOrigRotation.Count; i++)
                {
                    rigidComponents[i].transform.localRotation = rigidComponentsOrigRotation[i];
                    rigidComponents[i].transform.localPosition = rigidComponentsOrigPosition[i];
                }
            }
        }


        /// <summary>
        /// Passes the same damage, force and direction to each assigned part handler; unassigned
        /// ones are skipped in DealPartialDamage.
        /// </summary>
        public void DamageAllBodyParts(int pDamage, bool useStatistics, float hitForce = 0, Vector3 normalizedDirectionalVectorHit = default)
        {
            DealPartialDamage(pdh_Head, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_Body, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_Body2, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_L_Arm, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_L_Hand, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_L_Thight, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_L_Leg, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_R_Arm, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_R_Hand, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_R_Thight, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
            DealPartialDamage(pdh_R_Leg, pDamage, useStatistics, hitForce, normalizedDirectionalVectorHit);
        }

        /// <summary>
        /// Hands death to the enemy script, then lets ragdoll parts fall under physics.
        /// </summary>
        public void Die()
        {
            if (CScriptableSingleton<CConfigDebug>.Instance.debug)
            {
                Debug.Log("Enemy killed");
            }

            enemyScript.Die();

            if (hasRagdoll)
            {
                SetRigidBodyState(false);
            }
        }

        /// <summary>
        /// Spawns a pooled blood effect parented to the body handler at deathBloodPosition and
        /// returns it to the pool after 5.1 s; it requires pdh_Body to be assigned.
        /// </summary>
        public void BossDiedFX()
        {
            var obj = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(5).gameObject;
            obj.transform.SetParent(pdh_Body.transform);
            obj.transform.position = deathBloodPosition.position;
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood, obj, 5.1f);
            obj.SetActive(true);
        }


        /// <summary>
        /// Freezes the ragdoll and main body, then tweens the enemy down by pNegativeYmove and
        /// returns it to the enemy pool when the tween ends.
        /// </summary>
        public void FadeOut(float pNegativeYmove = FADE_Y_NEGATIVE_MOVE, float pFadeDuration = FADE_DURATION)
        {
            SetRigidBodyState(true);
            rigidBody.isKinematic = true;
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - pNegativeYmove, pFadeDuration)
                .setOnComplete(ReturnEnemyToPool);
        }

        private void ReturnEnemyToPool()
        {
            CSingleton<CZombieKiller>.Instance.poolManager.Enemies.Return(enemyScript.poolId, false);
        }

        /// <summary>
        /// Sets total health to the config lives, then gives each assigned part its own health from
        /// the same config.
        /// </summary>
        private void InitHealth(CConfigEnemy pConfigEnemy)
        {
            maxHealth = pConfigEnemy.lives;
            currentHealth = maxHealth;

            InitPartialHealth(pdh_Head, pConfigEnemy.health_Head);
            InitPartialHealth(pdh_Body, pConfigEnemy.health_Body);
            InitPartialHealth(pdh_Body2, pConfigEnemy.health_Body2);
            InitPartialHealth(pdh_L_Arm, pConfigEnemy.health_L_Arm);
            InitPartialHealth(pdh_L_Hand, pConfigEnemy.health_L_Hand);
            InitPartialHealth(pdh_L_Thight, pConfigEnemy.health_L_Thight);
            InitPartialHealth(pdh_L_Leg, pConfigEnemy.health_L_Leg);
            InitPartialHealth(pdh_R_Arm, pConfigEnemy.health_R_Arm);
            InitPartialHealth(pdh_R_Hand, pConfigEnemy.health_R_Hand);
            InitPartialHealth(pdh_R_Thight, pConfigEnemy.health_R_Thight);
            InitPartialHealth(pdh_R_Leg, pConfigEnemy.health_R_Leg);
        }

        private void DealPartialDamage(CPartialDamageHandler pPartialHandler, int pDamage, bool useStatistics, float hitForce = 0, Vector3 normalizedDirectionalVectorHit = default)
        {
            if (pPartialHandler != null)
            {
                // Damage goes in without any flag the handler's other parameters might want, with
                // statistics optional and the last argument fixed at 1.
                pPartialHandler.RecievePartialDamage(pDamage, normalizedDirectionalVectorHit, hitForce, false, useStatistics, 1);
            }
        }

        private void InitPartialHealth(CPartialDamageHandler pPartialHandler, int pHealth)
        {
            if (pPartialHandler != null)
            {
                pPartialHandler.InitHealth(pHealth);
            }
        }

        /// <summary>
        /// Freezes the main body. With pFinalRigidBodyState false it is unfrozen again 0.1 s later.
        /// </summary>
        private void ResetForces(bool pFinalRigidBodyState = true)
        {
            rigidBody.isKinematic = true;

            if (!pFinalRigidBodyState)
            {
                this.Timer(delegate
                {
                    rigidBody.isKinematic = false;
                }, 0.1f);
            }
        }

        /// <summary>
        /// Applies the same impulse to each ragdoll part. With reduction, the force is divided by
        /// log4 of the part count: 16 parts give 2 (half each), and 4 parts give 1 (unchanged).
        /// Fewer than 4 parts make the divisor below 1, so the push grows.
        /// </summary>
        private void PushRagDoll(Vector3 pForce, bool pApplyReduction = true)
        {
            foreach (var rigidComponent in rigidComponents)
            {
                var push = pForce;

                if (pApplyReduction)
                {
                    push /= (Mathf.Log(rigidComponents.Count, 4));
                }

                rigidComponent.AddForce(push, ForceMode.Impulse);
            }
        }

        private void CheckDamage(int pDamage)
        {
            if (pDamage < 0)
            {
                Debug.LogError(enemyScript.enemyType + " recieved:" + pDamage);
            }
        }

        /// <summary>
        /// True puts the ragdoll under animation (kinematic, no gravity); false hands it to physics
        /// with gravity.
        /// </summary>
        private void SetRigidBodyState(bool pValue)
        {
            foreach (var rigidComponent in rigidComponents)
            {
                rigidComponent.isKinematic = pValue;
                rigidComponent.useGravity = !pValue;
            }
        }

        /// <summary>
        /// Returns health as 0–100 for the bar; 30 of 120 gives 25. Overkill gives negative values,
        /// and float division by a max of 0 gives infinity or NaN.
        /// </summary>
        private float GetHealthPercentage()
        {
            return CurrentHealth() * 100f / MaxHealth();
        }

        /// <summary>
        /// The first iteration uses the body blood colour and later ones the headshot colour, with
        /// boss variants for bosses. The enum value is used as the pool index.
        /// </summary>
        private void PlayBloodEffectXTimes(int numberOfTimes)
        {
            for (int i = 0; i < numberOfTimes; i++)
            {
                EBlood bloodColor;

                if (enemyScript.isBoss)

                {
                    if (i == 0)
                        bloodColor = EBlood.BodyBoss;
                    else
                        bloodColor = EBlood.HeadshotBoss;
                }
                else
                {
                    if (i == 0)
                        bloodColor = EBlood.Body;
                    else
                        bloodColor = EBlood.Headshot;

                }


                var blood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>((int)bloodColor).gameObject;
                blood.transform.position = deathBloodPosition.position;
                // Each blood instance gets a random rotation and goes back to the pool after 1.2
                // s.
                blood.transform.rotation = UnityEngine.Random.rotation;
                CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood, blood, 1.2f);
                blood.SetActive(true);
            }
        }

        #region DEBUG

        /// <summary>
        /// Latest time at which any pending push should end; only PushBody raises it and EndPush
        /// reads it.
        /// </summary>
        private float estimatedEndPushTime = 0;
        /// <summary>
        /// Enables push logging and rays in PushBody.
        /// </summary>
        private bool debugHit = false;

        #endregion

    }
}
