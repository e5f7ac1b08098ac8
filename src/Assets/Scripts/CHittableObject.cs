using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    // Object for bullets to recognize and do some operations with it.
    public class CHittableObject : CExtendedMonoBehaviour
    {
        public bool destroyed;

        [SerializeField]
        private int maxHealth = 1;
        [SerializeField]
        private int currentHealth = 1;

        [Tooltip("Jestli lze objekt zasáhnout a bude na zásah reagovat.")]
        // Can object be hit and will ouput some effect on hit?
        [SerializeField]
        public bool hittable = true;

        // Called by bullets to do some operations for hit such as car or box.
        public void RecieveHit(int pDamage, Vector3 pNormalOfHitSurface = new Vector3(), float pHitForce = 0f)
        {
            // A non-hittable object ignores the hit and keeps its health unchanged.
            if (!hittable)
                return;

            currentHealth -= pDamage;

            // Health can go below zero. Every later hit that leaves it at 0 or less calls
            // DisableAndPoolObject again, so overrides must cope with repeated calls.
            if (currentHealth <= 0)
                DisableAndPoolObject();
        }

        protected virtual void DisableAndPoolObject(bool destroyedByPlayer = true)
        {
            destroyed = true;
        }
    }
}
