/*
 * Pooled bullet-impact effect. When the pool initializes it, it reads its numeric pool id from a
 * CImpactPoolId on the same object as an EImpact, and it resets its rotation when returned.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
    /*------------------------
     * [Description]
     * CImpact enables to show effect by collision of bullet with enviroment object. 
     *------------------------*/
    public class CImpact : MonoBehaviour, IPoolable {

        #region Private fields
        private EImpact impactsEnum;
        private CImpactPoolId cImpactPoolId;
        #endregion

        #region Pool

        public void OnPoolInit() {
            cImpactPoolId = GetComponent<CImpactPoolId>();
            impactsEnum = (EImpact)cImpactPoolId.GetId();
        }

        public void OnReturnToPool() {
            Reset();
        }

        public void OnGetFromPool() {
        }

        #endregion

        #region Reset
        /// <summary>
        /// Identity rotation lets the next placement start from a clean orientation.
        /// </summary>
        private void Reset() {
            transform.rotation = Quaternion.identity;
        }
        #endregion
    }
}
