/*
 * Rock projectile that damages the player when it comes close, not on collision, and is reused
 * from a pool. ReleaseStone stamps the launch time, and Update then checks the distance to the
 * player each frame until duration has passed. Reaching the player and being shot down both end in
 * DisableAndPoolObject. It marks the rock destroyed, plays a sound for the cause and returns the
 * rock to the pool after one second, where OnReturnToPool calls Reset to put its bones back at the
 * positions captured in Awake.
 */
using SolvoTix;
using UnityEngine;
using System.Collections.Generic;

namespace ZombieKiller
{
    // Class is info object about stone thrown by Mutant enemy
    public class CMutantStone : CHittableObject, IPoolable
    {

        /// <summary>
        /// Health taken from the player when the rock comes within 4.5 units.
        /// </summary>
        public int damage;

        [SerializeField]
        private List<Transform> stoneBones;

        // Transform origins are needed for right reset of stone. Not recalculating transforms everytime.
        private List<Vector3> stoneBonesOrigins = new List<Vector3>();

        [SerializeField]
        [Tooltip("Jak dlouho je kámen aktivní. Po té již nedá damage.")]
        // How long is stone active. After this time stone won't give any damage.
        private float duration = 5f;

        private CAudioHandle audioHandle;
        private float timeSpawned;


        // Use this for initialization
        void Awake()
        {
            CAssert.AutoCheck(this);

            audioHandle = new CAudioHandle(gameObject);

            foreach (Transform aBone in stoneBones)
            {
                stoneBonesOrigins.Add(aBone.localPosition);
            }
        }

        private void Update()
        {
            if (Time.time - timeSpawned > duration)
                return;

            float dist = Vector3.Distance(transform.position, CSingleton<CGameController>.Instance.playerController.transform.position);
            // The destroyed check stops repeat hits before the pool reclaims the rock; passing
            // false selects the hit-player sound.
            if (!destroyed && dist < 4.5f) 
            {
                CSingleton<CGameController>.Instance.playerController.RecieveHit(damage, transform);
                DisableAndPoolObject(false);
            }
        }

        public void ReleaseStone()
        {
            // No rotation or movement happens here; only the active window restarts.
            timeSpawned = Time.time;
        }

        protected override void DisableAndPoolObject(bool destroyedByPlayer = true)
        {
            base.DisableAndPoolObject(destroyedByPlayer);

            anim.SetBool("Destroyed", true);
            rigid.isKinematic = true;

            if (destroyedByPlayer)
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.MutantDestroyRock, audioHandle);
            else
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.MutantRockHitPlayer, audioHandle);

            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.InteractiveObjects, gameObject, 1f);
        }

        void Reset()
        {
            gameObject.SetActive(false);
            anim.Rebind();
            destroyed = false;

            foreach (Transform aBone in stoneBones)
            {
                // Origins were added in list order in Awake, so IndexOf maps each bone to its own
                // starting position; rotation and scale go back to identity and one, not to stored
                // values.
                aBone.localPosition = stoneBonesOrigins[stoneBones.IndexOf(aBone)];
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
