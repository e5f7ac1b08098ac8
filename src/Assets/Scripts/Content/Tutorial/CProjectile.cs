/*
 * Pooled projectile that takes its EProjectile type from the CProjectilePoolId id at pool
 * initialization. When returned to the pool, it zeroes its rigidbody velocity, if it has one, and
 * its rotation, so a reused bullet starts still.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
    public class CProjectile : MonoBehaviour, IPoolable {

        #region Private fields
        private EProjectile projectile;
        private CProjectilePoolId cProjectilePoolId;
        #endregion

        #region Pool

        public void OnPoolInit() {
            cProjectilePoolId = GetComponent<CProjectilePoolId>();
            projectile = (EProjectile)cProjectilePoolId.GetId();
        }

        public void OnReturnToPool() {
            Reset();
        }

        public void OnGetFromPool() {
        }

        #endregion

        #region Reset
        private void Reset() {
            //reset only if has a rigidbody
            if (GetComponent<Rigidbody>() != null) {
                // Without this, a reused trail would keep the previous shot's speed.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            transform.rotation = Quaternion.identity;
        }
        #endregion
    }
}
