/*
 * Spins the gun model it is attached to: Start runs the base setup, targets its own GameObject and
 * starts automatic rotation on the first axis at rotationSpeed.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{

    public class CGun3DModel : CModelRotator
    {

        #region Parameters
        [Tooltip("Rychlost rotace objektu. Vhodné hodnoty: 1 - 5")]
        [SerializeField]
        public float rotationSpeed;
        #endregion Parameters

        #region Unity callbacks
        private void Start()
        {
            base.Start();
            objectToRotate = gameObject;
            StartAutoRotateAxis1(rotationSpeed);
        }
        #endregion Unity callbacks
    }
}
