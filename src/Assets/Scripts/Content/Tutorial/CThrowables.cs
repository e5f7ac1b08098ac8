/*
 * Base for pooled throwables. At pool initialization it reads an EThrowable from the
 * CThrowablePoolId on the same object, and on return to the pool it runs the virtual Reset, which
 * subclasses such as CGrenade extend.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
    public class CThrowables : CExtendedMonoBehaviour, IPoolable {

        #region Private fields
        private EThrowable throwable;
        private CThrowablePoolId throwablePoolId;
        #endregion

        #region Pool

        public void OnPoolInit() {
            throwablePoolId = GetComponent<CThrowablePoolId>();
            throwable = (EThrowable)throwablePoolId.GetId();
        }

        public void OnReturnToPool() {
            Reset();
        }

        public void OnGetFromPool() {
        }

        #endregion

        #region Reset
        /// <summary>
        /// Overrides must call this base to clear velocity and rotation.
        /// </summary>
        protected virtual void Reset() {
            //reset only if has a rigidbody
            if (GetComponent<Rigidbody>() != null) {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            transform.rotation = Quaternion.identity;
        }
        #endregion
    }
}
