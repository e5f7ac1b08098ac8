/*
 * Needle projectile that damages the player when it comes close, not on collision, and is reused
 * through an object pool. ReleaseNeedle stamps the spawn time and turns the needle toward the
 * player. Update then checks the distance each frame until duration has passed since that stamp.
 * Reaching the player and being shot down both end in DisableAndPoolObject. It marks the needle
 * destroyed, plays a sound for the cause and returns the needle to the pool after one second,
 * where OnReturnToPool calls Reset to restore the bone positions captured in Awake.
 */
using SolvoTix;
using UnityEngine;
using System.Collections.Generic;

namespace ZombieKiller
{
    // Class is info object about needle from Doctor.
    public class CDoctorNeedle : CHittableObject, IPoolable
    {

        /// <summary>
        /// Health taken from the player when the needle comes within 3 units.
        /// </summary>
        public int damage;

        [SerializeField]
        private List<Transform> needleBones;

        // Transform origins are needed for right reset of needle. Not recalculating transforms everytime.
        private List<Vector3> needleBonesOrigins = new List<Vector3>();

        [Tooltip("Jak dlouho je kámen aktivní. Po té již nedá damage.")]
        // How long is needle active. After this time needle won't give any damage.
        [SerializeField]
        private float duration = 5f;

        private CAudioHandle audioHandle;
        private float timeSpawned;


        // Use this for initialization
        void Awake()
        {
            CAssert.AutoCheck(this);

            audioHandle = new CAudioHandle(gameObject);

            foreach (Transform aBone in needleBones)
            {
                // Origins are stored in the same order as needleBones, so Reset can find each
                // bone's origin by its list index.
                needleBonesOrigins.Add(aBone.localPosition);
            }
        }

        private void Update()
        {
            if (Time.time - timeSpawned > duration)
                return;

            float dist = Vector3.Distance(transform.position, CSingleton<CGameController>.Instance.playerController.transform.position);
            // The destroyed check stops a second hit during the second before the pool reclaims
            // the needle; passing false selects the hit-player sound.
            if (!destroyed && dist < 3f)
            {
                CSingleton<CGameController>.Instance.playerController.RecieveHit(damage, transform);
                DisableAndPoolObject(false);
            }
        }

        public void ReleaseNeedle()
        {
            timeSpawned = Time.time;

            Vector3 heading = CSingleton<CGameController>.Instance.playerController.transform.position - transform.position;

            // z is forward/back, thus equal to Vector3.Angle(Vector3.forward, heading);
            float angle = Vector3.Angle(Vector3.forward, heading);
            // because of rotate is over transform.forward we need invert number
            float invertNumber = 180 - angle;

            // Example: with the player straight ahead along +z, angle is 0 and the yaw is 180;
            // with the player straight behind, angle is 180 and the yaw is 0. Vector3.Angle is
            // unsigned, so players at the same angle to the left or right get the same yaw.
            LeanTween.rotate(gameObject, new Vector3(90, invertNumber, 0), 0.52f);

        }


        protected override void DisableAndPoolObject(bool destroyedByPlayer = true)
        {
            base.DisableAndPoolObject(destroyedByPlayer);

            anim.SetBool("Destroyed", true);
            rigid.isKinematic = true;

            if (destroyedByPlayer)
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.DoubleDoctorDestroySyringe, audioHandle);
            else
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.DoubleDoctorSyringeHitPlayer, audioHandle);

            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects, transform.gameObject, 1f);
        }

        void Reset()
        {
            gameObject.SetActive(false);
            anim.Rebind();
            destroyed = false;

            foreach (Transform aBone in needleBones)
            {
                aBone.localPosition = needleBonesOrigins[needleBones.IndexOf(aBone)];
                aBone.localRotation = Quaternion.identity;
                aBone.localScale = Vector3.one;
            }
        }

        #region IPoolable
        public void OnPoolInit() { }
        public void OnReturnToPool()
        {
            Reset();
        }
        public void OnGetFromPool() { }
        #endregion
    }
}
