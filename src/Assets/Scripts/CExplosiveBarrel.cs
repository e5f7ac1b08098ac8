/*
 * Explosive barrel that blows up after a short random delay once its health runs out, damaging and
 * pushing everything within a radius. A hit through the base RecieveHit calls the overridden
 * DisableAndPoolObject, which starts the Explode coroutine once per barrel. Explode hides the
 * intact barrel, shows the destroyed version and starts sound, particles and a light flash. It
 * then scans an overlap sphere: plain rigidbodies are pushed, damage handlers get damage plus
 * knockback, and other hittables, including further barrels, receive a hit, so barrels can set
 * each other off in a chain.
 */
using UnityEngine;
using SolvoTix;
using System.Collections;

namespace ZombieKiller
{
    public class CExplosiveBarrel : CHittableObject
    {
        private int _damageOfBarrel = 1;

        /// <summary>
        /// Damage of barrel is base value multiplied by map multiplier.
        /// </summary>
        public int damageOfBarrel
        {
            get
            {
                // This is read on every use, so the damage follows the map that is current at that
                // moment; e.g. base 1 with a map multiplier of 5 gives 5.
                return _damageOfBarrel * CSingleton<CGameController>.Instance.levelController.GetMapInfoForCurrentMap().barrelDamageMultiplier;
            }
            set
            {
                _damageOfBarrel = value;
            }
        }

        #region prefab references
        [Tooltip("Reference to explosion prefab.")]
        [Header("Prefabs:")]
        [Space(7)]
        [SerializeField]
        private Transform explosionPrefab;

        [SerializeField]
        [Tooltip("Reference to destroyed barrel prefab.")]
        private Transform destroyedBarrelPrefab;
        #endregion

        #region light
        [Header("Light")]
        [Space(7)]
        [Tooltip("Refference to light.")]
        [SerializeField]
        private Light lightFlash;

        [Tooltip("Refference to explosion smoke particle system.")]
        [SerializeField]
        private ParticleSystem explosionSmokeParticles;
        [Tooltip("Refference to explosion sparks particle system.")]
        [SerializeField]
        private ParticleSystem explosionSparksParticles;
        [SerializeField]
        [Tooltip("Refference to explosion particle system.")]
        private ParticleSystem explosionParticles;
        [Tooltip("Refference to explosion shockwave particle system.")]
        [SerializeField]
        private ParticleSystem explosionShockwaveParticles;
        #endregion

        #region references
        private MeshRenderer meshRenderer;
        private MeshCollider meshCollider;
        private Rigidbody rigidBody;
        #endregion

        #region customizable options
        [Header("Customizable Options:")]
        [SerializeField]
        [Tooltip("How long the light flash is visible.")]
        [Space(7)]
        private float lightDuration = 0.2f;

        [SerializeField]
        [Tooltip("Minimum time before the barrel explodes.")]
        private float minTimeToExplosion = 0.05f;
        [SerializeField]
        [Tooltip("Maximum time before the barrel explodes.")]
        private float maxTimeToExplosion = 0.25f;

        [SerializeField]
        [Tooltip("How far the explosion will reach.")]
        private float explosionRadius = 10f;
        [Tooltip("With how much force will explosion affect objects around itself.")]
        [SerializeField]
        private float explosionForce = 100f;
        #endregion

        private float randomTime;
        private bool explode;
        private CAudioHandle audioHandle;

        #region standard methods
        private void Awake()
        {
            CAssert.IsAssigned(explosionPrefab);
            CAssert.IsAssigned(destroyedBarrelPrefab);

            CAssert.IsAssigned(lightFlash);
            CAssert.IsAssigned(explosionParticles);
            CAssert.IsAssigned(explosionSmokeParticles);
            CAssert.IsAssigned(explosionSparksParticles);
            CAssert.IsAssigned(explosionShockwaveParticles);

            meshRenderer = GetComponent<MeshRenderer>();
            meshCollider = GetComponent<MeshCollider>();
            rigidBody = GetComponent<Rigidbody>();

            CAssert.IsAssigned(meshRenderer);
            CAssert.IsAssigned(meshCollider);
            CAssert.IsAssigned(rigidBody);


            // Rolled once per instance, by default between 0.05 and 0.25 seconds, and reused as
            // the delay in Explode, so barrels in a chain tend to explode at different moments.
            randomTime = Random.Range(minTimeToExplosion, maxTimeToExplosion);
            audioHandle = new CAudioHandle(gameObject);
        }
        #endregion

        protected override void DisableAndPoolObject(bool destroyedByPlayer = true)
        {
            // The explode flag is the only guard against repeat triggers. The base RecieveHit
            // calls this again on every later hit once health is at or below zero, and this
            // override does not call the base, so destroyed is left unchanged.
            if (!explode)
            {
                explode = true;
                StartCoroutine(Explode());
            }
           
        }

        private void PlayExplosionEffects()
        {
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.Explosion, audioHandle);
            explosionSmokeParticles.Play();
            explosionShockwaveParticles.Play();
            explosionSparksParticles.Play();
            StartCoroutine(LightFlash());
        }

        #region IEnumerators
        private IEnumerator Explode()
        {
            // The achievement is counted as soon as the explosion starts, before the delay.
            CSingleton<CZombieKiller>.Instance.googlePlayServices.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1);

            yield return new WaitForSeconds(randomTime);

            rigidBody.isKinematic = true;
            // The collider is switched off before the overlap query below, so the sphere does not
            // find this barrel's own mesh collider.
            meshCollider.enabled = false;
            meshRenderer.enabled = false;

            destroyedBarrelPrefab.gameObject.SetActive(true);
            PlayExplosionEffects();

            Vector3 explosionPos = transform.position;

            // OverlapSphere matches colliders that touch the sphere, but the falloff below is
            // measured to each object's transform position, so that distance can exceed the
            // radius.
            Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);

            for (int i = 0; i < colliders.Length; i++)
            {
                CDamageHandlerFromHittable damageHanler = colliders[i].GetComponent<CDamageHandlerFromHittable>();
                Rigidbody rigidbody = colliders[i].GetComponent<Rigidbody>();
                CHittableObject hittable = colliders[i].GetComponent<CHittableObject>();

                if (rigidbody != null && damageHanler == null)
                {
                    Vector3 rigidBodyPosition = rigidbody.transform.position;
                    Vector3 pos = rigidBodyPosition - explosionPos;
                    // Linear falloff from full force at the centre to zero at the edge: with
                    // radius 10, force 100 and distance 4, force = (10 - 4) / 10 * 100 = 60.
                    float force = ((explosionRadius - Mathf.Abs(pos.magnitude)) / explosionRadius) * explosionForce;

                    rigidbody.AddExplosionForce(force, explosionPos, explosionRadius);
                }

                // Outer damage handler cannot be hittable. No access to its rigidBody.
                if (damageHanler != null)
                {
                    Vector3 rigidBodyPosition = damageHanler.transform.position;
                    Vector3 pos = rigidBodyPosition - explosionPos;
                    float force = ((explosionRadius - Mathf.Abs(pos.magnitude)) / explosionRadius) * explosionForce;
                    // Same falloff for damage: a barrel damage of 5 at distance 4 gives 3, and the
                    // int cast below drops any fraction.
                    float damage = ((explosionRadius - Mathf.Abs(pos.magnitude)) / explosionRadius) * damageOfBarrel;

                    if (damage <= 0)
                        damage = 0;

                    if (force <= 0)
                        force = 0;

                    // The direction argument points from the target back toward the explosion
                    // centre.
                    damageHanler.ReceiveDamageFromHittableObject((int)damage, -(pos.normalized), force, true);
                }

                // Handler for every other hittable (barrel, barrier, ...)
                if (hittable != null)
                {
                    Vector3 rigidBodyPosition = hittable.transform.position;
                    Vector3 pos = rigidBodyPosition - explosionPos;

                    float damage = ((explosionRadius - Mathf.Abs(pos.magnitude)) / explosionRadius) * damageOfBarrel;

                    // A barrel found here takes the hit and, if its health runs out, starts its
                    // own delayed explosion.
                    hittable.RecieveHit((int)damage);
                }

            }

            yield return new WaitForSeconds(10f);
        }

        private IEnumerator LightFlash()
        {
            lightFlash.GetComponent<Light>().enabled = true;

            // The flash lasts lightDuration seconds, 0.2 by default.
            yield return new WaitForSeconds(lightDuration);

            lightFlash.GetComponent<Light>().enabled = false;
        }
        #endregion
    }
}
