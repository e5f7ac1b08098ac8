/*
 * Needle-throwing boss whose attacks come wholly from animation events, since UseAttackType does
 * nothing. animation_PickupNeedle shows a prop needle. animation_ThrowNeedle swaps that prop for a
 * pooled kinematic needle parented to throwBone. animation_ReleaseNeedle detaches the needle and
 * pushes it toward the player with a force that grows with distance. activeNeedle links the throw
 * and release events.
 */
namespace ZombieKiller
{
    using UnityEngine;
    using SolvoTix;

    public class CEnemyBossDoubleDoctor : CEnemyBase
    {
        [SerializeField]
        private Transform throwBone;
        [SerializeField]
        private float heightIncrese;
        [SerializeField, Tooltip("Objekt jehly použitý v animaci.")]
        private GameObject needleAnimObject;
        [SerializeField]
        private float needleForce = 30f;
        private CDoctorNeedle activeNeedle;

        protected override void UseAttackType()
        {
            /// Not use.
            return;
        }

        /// <summary>
        /// Animation event. Could be idle, OR pre attack.
        /// </summary>
        public void animation_PickupNeedle()
        {
            this.needleAnimObject.SetActive(true);
        }

        /// <summary>
        /// Animation event.
        /// </summary>
        public void animation_ThrowNeedle()
        {
            this.ThrowNeedle();
        }

        private void ThrowNeedle()
        {
            /// Pick up the needle.
            this.needleAnimObject.SetActive(false);
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.DoubleDoctorThrowSyringe, this.audioHandle);

            // The pooled needle is put at the bone origin and kept kinematic, so it follows the
            // hand until release.
            Transform objectFromPool = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.Get<Transform>((int)EInteractiveObject.NeedlePool, true);

            objectFromPool.parent = this.throwBone;
            objectFromPool.localPosition = Vector3.zero;
            objectFromPool.gameObject.SetActive(true);

            objectFromPool.GetComponent<Rigidbody>().isKinematic = true;
            this.activeNeedle = objectFromPool.GetComponentInChildren<CDoctorNeedle>();
            this.activeNeedle.hittable = false;
            // Hits stop interrupting the boss until ReleaseNeedle restores reactsOnHit.
            this.reactsOnHit = false;

            const float animThrowDelay = 0.1f;
            // Next activity no sooner than 0.4 s from now.
            this.activityStart = Time.time + animThrowDelay + 0.3f;
        }

        /// <summary>
        /// Animation event.
        /// </summary>
        public void animation_ReleaseNeedle()
        {
            this.ReleaseNeedle();
        }

        private void ReleaseNeedle()
        {
            // Kinematic is turned off before AddForce, because forces have no effect on a
            // kinematic rigidbody.
            this.activeNeedle.ReleaseNeedle();
            this.activeNeedle.transform.parent = CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects.GetPoolHolder((int)EInteractiveObject.NeedlePool);
            this.activeNeedle.gameObject.layer = 10;

            this.activeNeedle.GetComponent<Rigidbody>().isKinematic = false;

            Vector3 weaponPosition = CSingleton<CGameController>.Instance.playerController.weaponController.ActualWeapon.transform.position;
            Vector3 throwDir = CSingleton<CGameController>.Instance.playerController.GetPositionInfrontOfPlayer(0.2f) - this.activeNeedle.transform.position;

            Vector3 throwXZDir = new Vector3(throwDir.x, 0, throwDir.z).normalized;

            // Uses the regular damage value, not specialDamage.
            this.activeNeedle.damage = this.damage;
            this.activeNeedle.hittable = true;
            this.reactsOnHit = true;

            /// Distance to player.
            float distToPlayer = Vector3.Distance(this.movementController.playerTransform.position, this.transform.position);
            /// in percentage. How far is enemy from player compared to attack range. 0 - 100. 0 = near, 100 = far,
            float percentageFromMax = (distToPlayer - this.closeAttackRange) * 100 / (this.standartAttackRange - this.closeAttackRange);
            throwXZDir += Vector3.up * this.heightIncrese;

            // Force isn't renormalised, so it scales with both distance and heightIncrese: at 10
            // units with needleForce 30 and heightIncrese 0, the acceleration is 300 along XZ, and
            // a height of 1 adds another 300 upward.
            this.activeNeedle.GetComponent<Rigidbody>().AddForce(throwXZDir * distToPlayer * this.needleForce, ForceMode.Acceleration);
        }
    }
}
