using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
    /*------------------------
     * [Description]
     * CasingShell is produced by firing a gun. The particle reacts to the physical forces in the environment. 
     *------------------------*/
    public class CCasingShell : MonoBehaviour, IPoolable {

        #region Private fields
        private ECasingShell casingShell;
        private CCasingsShellsId casingsShellsId;
        #endregion

        #region Pool

        public void OnPoolInit() {
            casingsShellsId = GetComponent<CCasingsShellsId>();
            // The pool id component must sit on the same GameObject; its numeric id is taken as
            // the casing type.
            casingShell = (ECasingShell)casingsShellsId.GetId();
        }

        public void OnReturnToPool() {
            Reset();
        }

        public void OnGetFromPool() {
        }

        #endregion

        #region Reset
        /// <summary>
        /// Runs on return to the pool so a reused shell starts with no leftover velocity and
        /// identity rotation. Objects without a Rigidbody only get their rotation reset.
        /// </summary>
        private void Reset() {
            //reset only if has a rigidbody
            if (GetComponent<Rigidbody>() != null) {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            transform.rotation = Quaternion.identity;
        }
        #endregion
    }
}
