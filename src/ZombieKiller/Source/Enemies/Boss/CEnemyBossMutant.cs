/*
 * Mutant boss that, when the player is beyond close range, raises a shield and then throws a
 * pooled stone, shortening its attack range after each throw; near the player it swings a hand.
 * UseAttackType schedules the sequence with timers: shield off at 2 s, ThrowRock at 2.5 s and
 * unlock at 3.5 s. ThrowRock parents a kinematic stone to throwBone, and the animator's release
 * event launches it only while isShieldOn is false. Activation restores the range from
 * enemyConfig.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using UnityEngine;

    public class CEnemyBossMutant : CEnemyBase
    {
        [SerializeField]
        private Transform throwBone;
        [SerializeField]
        private float heightIncrese;
        [SerializeField]
        private float stoneForce = 30;
        [Tooltip("O kolik se jeho attackRange sníží po každém hodu.")]
        [SerializeField]
        private int attackRangeReduction = 3;
        [SerializeField]
        private AnimationCurve stoneForceCurve;
        private CMutantStone activeStone;
        /// <summary>
        /// Gates animation_ReleaseStone; set only by Shield.
        /// </summary>
        private bool isShieldOn;

        protected override void OnBeforeActivateAction()
        {
            /// Destroy stone from previous activity, in case it didn't detonate.
            if (this.throwBone.childCount != 0)
            {
                Destroy(this.throwBone.GetChild(0).gameObject);
            }

            this.lockPosition = false;
        }

        protected override void OnAfterActivateAction()
        {
            // Resets the attack blend and the range shrunk by earlier throws.
            this.animatorController.SetAnimatorFloat("Attack_type", 0f, 0);
            this.attackRange = this.enemyConfig.attackRange;
        }

        protected override void UseAttackType()
        {
            // Same one-unit margin: with closeAttackRange 4, a throw needs the player more than 5
            // units away.
            if (this.movementController.GetDistanceToPlayer() > this.closeAttackRange + 1f)
            {
                this.lockPosition = true;
                this.Shield(true);
                this.Timer(() => this.Shield(false), 2, true);
                this.Timer(this.ThrowRock, 2.5f, true);
                // Each throw shrinks the range, floored at close range: starting at 15 with
                // reduction 3 and close range 4, it goes 12, 9, 6, 4, 4.
                this.attackRange -= this.attackRangeReduction;
                this.attackRange = Mathf.Max(this.closeAttackRange, this.attackRange);

                this.Timer(() => this.lockPosition = false, 3.5f, true);
            }
            else
            {
                this.NormalAttack();
            }
        }

        private void NormalAttack()
        {
            /// Throw hand.
            this.animatorController.SetAnimatorFloat("Attack_type", -1f, 0.5f);
            this.animatorController.SetAnimatorFloat("Attack_special", 0f, 0.5f);
            this.animatorController.SetAnimatorBool("Attack", false, 0.1f);
        }

        private void Shield(bool pValue)
        {
            this.isShieldOn = pValue;

            if (pValue)
            {
                /// Shield on - Pick up the stone.
                this.animatorController.SetAnimatorFloat("Attack_type", 0f, 0.5f);
                this.animatorController.SetAnimatorFloat("Attack_special", 1f, 0.5f);
            }
            else
            {
                /// Shield off - Release the stone.
                this.animatorController.SetAnimatorBool("Attack", false, 0f);
                // ForceEndAttack is set true and then false with a 0.1 third argument, a short
                // pulse.
                this.animatorController.SetAnimatorBool("ForceEndAttack", true, 0f);
                this.animatorController.SetAnimatorBool("ForceEndAttack", false, 0.1f);
            }
        }

        private void ThrowRock()
        {
            /// Pick up the stone.
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.MutantThrowRock, this.audioHandle);
            // Attack is cleared, the blend is set to the throw (type 1), then Attack is set true
            // and false again.
            this.animatorController.SetAnimatorBool("Attack", false, 0f);
            this.animatorController.SetAnimatorFloat("Attack_type", 1f, 0.5f);
            this.animatorController.SetAnimatorFloat("Attack_special", 0f, 0.5f);
            this.animatorController.SetAnimatorBool("Attack", true, 0.1f);
            this.animatorController.SetAnimatorBool("Attack", false, 0.2f);

            // The stone is requested with forceInstantiateNew set to true.
            Transform objectFromPool = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.Get<Transform>((int)EInteractiveObject.MutantStone, forceInstantiateNew: true);

            objectFromPool.parent = this.throwBone;
            // Offset one unit along the bone's local Z, with a fixed rotation.
            objectFromPool.localPosition = new Vector3(0, 0, 1);
            objectFromPool.localRotation = Quaternion.Euler(190, 8, 0);
            objectFromPool.gameObject.SetActive(true);

            objectFromPool.GetComponent<Rigidbody>().isKinematic = true;
            // Uses GetComponent, not GetComponentInChildren, so CMutantStone must sit on the
            // pooled root here.
            this.activeStone = objectFromPool.GetComponent<CMutantStone>();
            this.activeStone.hittable = false;
            this.reactsOnHit = false;

            const float throwDelay = 1.3f;
            // Next activity waits 1.6 s.
            this.activityStart = Time.time + throwDelay + 0.3f;
        }

        public void animation_ReleaseStone()
        {
            /// Only if shield is off.

            if (this.isShieldOn)
            {
                return;
            }

            this.ReleaseStone();
        }

        private void ReleaseStone()
        {
            this.animatorController.SetAnimatorBool("Attack", false, 0.1f);

            this.activeStone.ReleaseStone();
            this.activeStone.transform.parent = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.GetPoolHolder((int)EInteractiveObject.MutantStone);
            this.activeStone.gameObject.layer = 10;

            // Made dynamic before the force is added, because a kinematic body ignores AddForce.
            this.activeStone.GetComponent<Rigidbody>().isKinematic = false;

            // Aims straight at the player from the boss's own position, not from the stone.
            Vector3 throwDir = this.movementController.playerTransform.position - this.transform.position;
            Vector3 throwXZDir = new Vector3(throwDir.x, 0, throwDir.z).normalized;

            this.activeStone.damage = this.specialDamage;
            this.activeStone.hittable = true;
            this.reactsOnHit = true;
            // heightIncrese isn't clamped or renormalised here, so it also scales the force: 0.5
            // gives a vector of length about 1.118, which is 11.8% more than the curve value.
            throwXZDir += Vector3.up * this.heightIncrese;

            float distToPlayer = Vector3.Distance(this.movementController.playerTransform.position, this.transform.position);
            // stoneForceCurve maps the boss-to-player distance to a force.
            float forceFromCurve = this.stoneForceCurve.Evaluate(distToPlayer);
            this.activeStone.GetComponent<Rigidbody>().AddForce(throwXZDir * forceFromCurve, ForceMode.Acceleration);
            this.activeStone.GetComponent<Rigidbody>().AddTorque(Vector3.left * 100, ForceMode.Acceleration);
        }
    }
}
