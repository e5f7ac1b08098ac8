/*
 * Pooled throwable that explodes a set time after its first collision. Awake asserts the effect
 * references and caches the renderer, collider and rigidbody; InitializeGrenade supplies damage,
 * fuse time and push forces; OnCollisionEnter starts the fuse once. Explode hides and freezes the
 * grenade, plays sound, particles and a light flash, then pushes and damages everything in a
 * 12-unit sphere with linear falloff before asking the pool to take it back after 5 seconds.
 * Reset, run when the pool takes it back, re-arms the flags and turns the physics and mesh back
 * on.
 */
using SolvoTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZombieKiller {

    /*------------------------
     * [Description]
     * Class of Tutorial grenade.
     *------------------------*/
    public class CGrenade : CThrowables {

        [Tooltip("Refference to light.")]
        [HeaderAttribute("Light")]
        [SpaceAttribute(7)]
        [SerializeField]
        private Light lightFlash;

        [Tooltip("Refference to explosion smoke particle system.")]
        [SerializeField]
        private ParticleSystem explosionSmokeParticles;

        [Tooltip("Refference to explosion sparks particle system.")]
        [SerializeField]
        private ParticleSystem explosionSparksParticles;

        [Tooltip("Refference to explosion particle system.")]
        [SerializeField]
        private ParticleSystem explosionParticles;

        [Tooltip("Refference to explosion shockwave particle system.")]
        [SerializeField]
        private ParticleSystem explosionShockwaveParticles;

        #region Private fields
        private MeshRenderer meshRenderer;
        private MeshCollider meshCollider;
        private Rigidbody rigidBody;
        private CAudioHandle audioHandle;
        private bool explode;
        private bool detectedCollision;
        private bool initialized;

        /// <summary>
        /// Defaults used when InitializeGrenade is not called; with the fuse left at 0, the Timer
        /// in OnCollisionEnter gets a zero delay.
        /// </summary>
        private int damageOfGrenade = 1;
        private float timeToExplosionAfterFirstContact;
        private float lightDuration = 0.05f;
        /// <summary>
        /// Radius of the overlap sphere and also the divisor of the falloff, so strength drops
        /// linearly from full at the centre to zero at this distance.
        /// </summary>
        private float explosionRadius = 12f;
        private float explosionForceEnemy = 300f;
        private float explosionForceItems = 300f;
        #endregion

        #region Mono
        private void Awake() {
            #region Check initiliazed attributes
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
            #endregion
            audioHandle = new CAudioHandle(this.gameObject);
        }

        /// <summary>
        /// Should be called after taking the grenade from the pool and before it can collide,
        /// because the fuse time is read on the first contact. Reset clears the initialized flag
        /// but keeps these values.
        /// </summary>
        public void InitializeGrenade(int pDamage, float pTimeToExplode, float pForceOnEnemy, float pForceOnItems) {
            damageOfGrenade = pDamage;
            timeToExplosionAfterFirstContact = pTimeToExplode;
            explosionForceEnemy = pForceOnEnemy;
            explosionForceItems = pForceOnItems;
            initialized = true;
        }

        private void OnCollisionEnter(Collision collision) {
            // Only the first contact starts the fuse; later bounces are ignored until Reset clears
            // the flag.
            if (!detectedCollision) {
                detectedCollision = true;
                Timer(Explode, timeToExplosionAfterFirstContact);
            }
        }
        #endregion

        private void Explode() {
            explode = true;
            // Kinematic stops the body from moving, and with the collider disabled the grenade's
            // own collider is not returned by the overlap query below.
            rigidBody.isKinematic = true;
            meshCollider.enabled = false;
            meshRenderer.enabled = false;

            PlayExplosionEffects();

            //get objects in area
            Vector3 grenadePos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(grenadePos, explosionRadius);

            //applying explosion force on objects colided with explosion sphere
            for (int i = 0; i < colliders.Length; i++) {
                //get components
                CDamageHandlerFromHittable cDamageHandlerFromHittable = colliders[i].GetComponent<CDamageHandlerFromHittable>();
                Rigidbody affectedRigidBody = colliders[i].GetComponent<Rigidbody>();
                CHittableObject cHittableObject = colliders[i].GetComponent<CHittableObject>();

                //ak je objekt rigidbody a nie je este CDamage handler
                if (affectedRigidBody != null && cDamageHandlerFromHittable == null) {
                    // Plain physics objects without a damage handler only get pushed; with radius
                    // 12 and force 300, a body 3 units away gets (12 - 3) / 12 * 300 = 225.
                    Vector3 forceVector = affectedRigidBody.transform.position - grenadePos;
                    float forceValue = (explosionRadius - Mathf.Abs(forceVector.magnitude)) / explosionRadius * explosionForceItems;
                    affectedRigidBody.AddExplosionForce(forceValue, grenadePos, explosionRadius);
                }

                //ak je objekt CDamage handler
                if (cDamageHandlerFromHittable != null) {
                    Vector3 forceVector = cDamageHandlerFromHittable.transform.position - grenadePos;
                    float forceValueRigidBody = (explosionRadius - Mathf.Abs(forceVector.magnitude)) / explosionRadius * explosionForceEnemy;
                    // Damage uses the same falloff and is truncated by the int cast, so damage 100
                    // at 6 units gives 50, while the default 1 gives 0 anywhere off the centre.
                    float damagedByGranade = (explosionRadius - Mathf.Abs(forceVector.magnitude)) / explosionRadius * damageOfGrenade;
                    // A collider can overlap the sphere while its transform lies farther than the
                    // radius, which makes the falloff negative; damage and force are clamped to 0
                    // here.
                    if (damagedByGranade <= 0) {
                        damagedByGranade = 0;
                    }

                    if (forceValueRigidBody <= 0) {
                        forceValueRigidBody = 0;
                    }

                    // The direction passed is the unit vector from the object back toward the
                    // grenade.
                    cDamageHandlerFromHittable.ReceiveDamageFromHittableObject((int)damagedByGranade, -forceVector.normalized, forceValueRigidBody, true);
                }

                //if is cHittableObject
                if (cHittableObject != null) {
                    // Hittable objects are checked independently of the two branches above, so a
                    // collider carrying both components is hit by both.
                    Vector3 forceVector = cHittableObject.transform.position - grenadePos;
                    float damagedByGranade = (explosionRadius - Mathf.Abs(forceVector.magnitude)) / explosionRadius * damageOfGrenade;
                    cHittableObject.RecieveHit((int)damagedByGranade, Vector3.zero, 0);
                }
            }

            //return to pool
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Throwables, this.gameObject, 5);
        }

        private void PlayExplosionEffects() {
            //play explosion sound
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.Explosion, audioHandle);

            //play explosion smoke particles
            explosionSmokeParticles.Play();

            //play explosion sparks particles
            explosionSparksParticles.Play();

            //play explosion shock wave particles
            explosionShockwaveParticles.Play();

            //play explosion particles
            explosionParticles.Play();

            //show flash
            StartCoroutine(LightFlash());
        }

        private IEnumerator LightFlash() {
            //enable flash
            lightFlash.GetComponent<Light>().enabled = true;
            // The light stays on for lightDuration, 0.05 seconds.
            yield return new WaitForSeconds(lightDuration);
            lightFlash.GetComponent<Light>().enabled = false;
        }

        //virtual method from CThrowable class
        protected override void Reset() {
            // The base clears velocity and rotation; the lines below undo what Explode changed so
            // the pooled grenade can be thrown again.
            base.Reset();
            //reset initialize field
            initialized = false;

            //reset detectedCollision field
            detectedCollision = false;

            //reset explode field
            explode = false;

            //disable isKinematic on rigidbody
            rigidBody.isKinematic = false;

            //enable MeshCollider
            meshCollider.enabled = true;

            //enable MeshRenderer
            meshRenderer.enabled = true;
        }
    }
}
