/*
 * Drives a boss that, when the player is beyond close range, plays a special throw and hurls a
 * pooled stone object from a hand bone, and otherwise uses a plain hand attack. UseAttackType
 * picks the branch, locks position and narrows the attack range for a while. The animator then
 * fires animation_ThrowCar, which parents a kinematic projectile to throwBone, and
 * animation_ReleaseCar, which detaches it and launches it with curve-scaled force. activeCar
 * carries the projectile from one event to the other, so a release must follow a throw. The range
 * saved in origAttackRange is put back by a timer and on each activation.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using UnityEngine;

    public class CEnemyBossBigFoot : CEnemyBase
    {
        private const float STEP_SHAKE_FORCE = 0.2f;
        [SerializeField]
        private Transform throwBone;
        [SerializeField]
        private AnimationCurve forceCurve;
        [SerializeField]
        private float heightIncrese;
        private float origAttackRange;
        private CMutantStone activeCar;
        private bool useOnlyNormalAttack;

        protected override void OnBeforeActivateAction()
        {
            /// Destroy car from previous activity, in case it didn't detonate.
            if (this.throwBone.childCount != 0)
            {
                Destroy(this.throwBone.GetChild(0).gameObject);
            }

            this.lockPosition = false;
        }

        protected override void InitAction()
        {
            // Captures the configured range once, so the temporary narrowing in UseAttackType can
            // be undone.
            this.origAttackRange = this.attackRange;
        }

        protected override void OnAfterActivateAction()
        {
            this.attackRange = this.origAttackRange;
        }

        protected override void UseAttackType()
        {
            // Extra one-unit margin: with closeAttackRange 3, the special throw starts only when
            // the player is more than 4 units away.
            int bigFootAnimFixBigRange = 1;

            if(!this.useOnlyNormalAttack && this.movementController.GetDistanceToPlayer() > this.closeAttackRange + bigFootAnimFixBigRange)
            {
                // Hits don't interrupt the boss while it lifts the projectile; ReleaseCar turns
                // reactions back on.
                this.reactsOnHit = false;
                this.lockPosition = true;
                this.animatorController.SetAnimatorBool("Attack", true, 0.0f);
                this.animatorController.SetAnimatorFloat("Attack_type", 0f, 0.5f);
                this.animatorController.SetAnimatorFloat("Attack_special", 1f, 0.5f);
                this.animatorController.SetAnimatorBool("Attack", false, 0.1f);

                // Range is narrowed to close range, and the timer puts origAttackRange back after
                // attackRate seconds.
                this.attackRange = this.closeAttackRange;
                this.Timer(() => this.attackRange = this.origAttackRange, this.attackRate, true);
                this.attackRange = Mathf.Max(this.closeAttackRange, this.attackRange);

                // Keeps the boss in place until this 3.5 s timer fires.
                this.Timer(() => this.lockPosition = false, 3.5f, true);
            }
            else
            {
                this.NormalAttack();
            }
        }

        /// <summary>
        /// Selects the hand blend (Attack_type -1, Attack_special 0) and clears Attack.
        /// </summary>
        private void NormalAttack()
        {
            /// Throw hand.
            this.animatorController.SetAnimatorFloat("Attack_type", -1f, 0.5f);
            this.animatorController.SetAnimatorFloat("Attack_special", 0f, 0.5f);
            this.animatorController.SetAnimatorBool("Attack", false, 0.1f);
        }

        public void animation_ThrowCar()
        {
            // Animation event that spawns the projectile in the hand; ReleaseCar later uses the
            // activeCar stored here.
            this.ThrowCar();
        }

        private void ThrowCar()
        {
            /// Pick up the car.
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.BigFootThrow, this.audioHandle);

            // Uses the same pooled MutantStone object type as the mutant boss.
            Transform objectFromPool = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.Get<Transform>((int)EInteractiveObject.MutantStone, true);

            // Snapped to the bone origin and kept kinematic below, so it moves with the animated
            // bone until release.
            objectFromPool.parent = this.throwBone;
            objectFromPool.localPosition = Vector3.zero;
            objectFromPool.localRotation = Quaternion.identity;
            objectFromPool.gameObject.SetActive(true);

            objectFromPool.GetComponent<Rigidbody>().isKinematic = true;
            // CMutantStone is looked up in children, so it may sit below the pooled root; hittable
            // stays off while it is held.
            this.activeCar = objectFromPool.GetComponentInChildren<CMutantStone>();
            this.activeCar.hittable = false;

            const float throwDelay = 1.3f;
            // Next activity waits 1.6 s (1.3 s throw delay plus 0.3 s).
            this.activityStart = Time.time + throwDelay + 0.3f;
        }

        public void animation_ReleaseCar()
        {
            this.ReleaseCar();
        }

        /// <summary>
        /// Order matters: the projectile is reparented and made non-kinematic before forces are
        /// added, because a kinematic rigidbody ignores AddForce.
        /// </summary>
        private void ReleaseCar()
        {
            this.activeCar.ReleaseStone();
            this.activeCar.transform.parent = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.GetPoolHolder((int)EInteractiveObject.MutantStone);
            this.activeCar.gameObject.layer = 10;

            this.activeCar.GetComponent<Rigidbody>().isKinematic = false;

            // Aims at a point ahead of the player (0.2 passed as the argument), then flattens to
            // XZ so pitch comes only from heightIncrese.
            Vector3 throwDir = CSingleton<CGameController>.Instance.playerController.GetPositionInfrontOfPlayer(STEP_SHAKE_FORCE) - this.activeCar.transform.position;
            Vector3 throwXZDir = new Vector3(throwDir.x, 0, throwDir.z).normalized;

            this.activeCar.damage = this.specialDamage;
            this.activeCar.hittable = true;
            this.reactsOnHit = true;
            // Clamp writes back to the field, so inspector values stay within 0..1; with 0.5, (x,
            // 0.5, z) normalises to an elevation of about 26.6 degrees.
            this.heightIncrese = Mathf.Clamp(this.heightIncrese, 0f, 1f);
            throwXZDir += Vector3.up * this.heightIncrese;

            float distToPlayer = Vector3.Distance(this.movementController.playerTransform.position, this.transform.position);
            // forceCurve maps the boss-to-player distance to a force; Acceleration mode ignores
            // the rigidbody's mass.
            float forceFromCurve = this.forceCurve.Evaluate(distToPlayer);
            this.activeCar.GetComponent<Rigidbody>().AddForce(throwXZDir.normalized * forceFromCurve, ForceMode.Acceleration);
            // Adds a spin with torque 100 along world -X.
            this.activeCar.GetComponent<Rigidbody>().AddTorque(Vector3.left * 100, ForceMode.Acceleration);
        }

        /// <summary>
        /// Animation event. Shake ground.
        /// </summary>
        public void animation_ShakeGround()
        {
            // Shake strength reuses the 0.2 constant, and the footstep is played in 2D rather than
            // from the boss's position.
            CSingleton<CGameController>.Instance.playerController.cameraShaker.Shake(STEP_SHAKE_FORCE, 20, 0.3f);
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.BigFootStep, false);
        }
    }
}
