/*
 * Moves a projectile in a straight line each frame. It raycasts the segment it just covered in
 * both directions and hands hits, sorted by distance from the start, to the subclass's DoHit,
 * skipping hits on the shooter's own hierarchy. BaseInit must be called before use; it resets the
 * state and stores the range squared. The trail tint fades in once the projectile has travelled
 * far enough. After the projectile passes its range or is disabled by a hit, an alpha cutout fades
 * the trail out, and DestroyProjectile is called when the cutout reaches zero.
 */
using SolvoTix;
using System;
using UnityEngine;

namespace SolvoTix {
    public abstract class CProjectileBase<T> : CExtendedMonoBehaviour where T : Component {
        [Tooltip("Renderer trasírky")]
        [SerializeField]
        private Renderer trail;

        private bool isActive;
        private bool doDestroy;
        private bool handleVisibility;
        protected float damage;
        protected float initialDamage;
        private Vector3 startingPosition;
        private Vector3 currentPosition;
        private Vector3 previousPosition;
        protected Vector3 direction;
        protected T shooter;
        protected int collisionLayerMask;
        /// <summary>
        /// Squared distance from the start point, refreshed only on even frames.
        /// </summary>
        private float roughlyDistance;
        /// <summary>
        /// Squared distance where the fade-out begins; a hit sets it to the distance at the moment
        /// of the hit.
        /// </summary>
        private float destroyDistance;
        private float range;
        private float trailTintWeight;
        private float trailCuttout;
        private Material material;

        [Tooltip("Po jaké vzdálenosti se začne projektil zobrazovat")]
        [SerializeField]
        private float showTraceRange = 6f;

        [Tooltip("Čím více tím pomalejší")]
        [SerializeField]
        private float showingSpeed = 2f;

        [Tooltip("Délka projektilu")]
        [SerializeField]
        private float lenght = 2f;

        private float speed = 100f;
        protected float? impactForce = 20f;

        protected CProjectileBase() {
        }

        protected ObjectDistanceComparer distanceComparer = new ObjectDistanceComparer();

        private RaycastHit[] tempHitsArray = new RaycastHit[20];

        private void Awake() {
            // Keeps the original shared material so that per-instance copies created through
            // trail.material can be destroyed and swapped back.
            material = trail.sharedMaterial;
        }

        private void Update() {
            UpdateMove();

            if (Time.frameCount % 2 == 0) {
                roughlyDistance = Vector3.SqrMagnitude(currentPosition - startingPosition);
            }

            UpdateVisibility();
        }

        public void BaseInit(Vector3 pStartPosition, Vector3 pDir, float pDamage, float pSpeed, float? pImpactForce,
            T pShooter, float pRange, int pLayerMask) {
            Reset();
            impactForce = pImpactForce;

            trans.position = currentPosition = previousPosition = startingPosition = pStartPosition;

            trans.forward = direction = pDir.normalized;
            speed = pSpeed;
            shooter = pShooter;
            damage = initialDamage = pDamage;
            // Stored squared so it compares with roughlyDistance without a square root; e.g. a
            // range of 50 becomes 2500.
            range = Mathf.Pow(pRange, 2);
            collisionLayerMask = pLayerMask;
        }

        private void UpdateVisibility() {
            if (roughlyDistance > range || doDestroy) {
                // Fades over lenght squared-distance units past destroyDistance; e.g. with
                // destroyDistance 2500 and lenght 2, a distance of 2501 gives alpha 0.5 and 2502
                // gives 0, which calls DestroyProjectile.
                var alpha = 1f - (roughlyDistance - destroyDistance) / lenght;

                trailCuttout = Mathf.Clamp(alpha, 0, 1);

                if (trailCuttout <= 0) DestroyProjectile();

                trail.material.SetFloat(CProjectileShaderValues.AlphaCutout, trailCuttout);
            } else if (handleVisibility && roughlyDistance > showTraceRange) {
                // Rises by deltaTime/showingSpeed each frame, so full tint takes showingSpeed
                // seconds.
                trailTintWeight = Mathf.Clamp(trailTintWeight + Time.deltaTime / showingSpeed, 0, 1);

                if (trailTintWeight >= 1f) {
                    // Once fully tinted, the instance copy is destroyed and the shared material is
                    // restored, and this branch stops running.
                    if (trail.sharedMaterial != material) Destroy(trail.sharedMaterial);
                    trail.sharedMaterial = material;
                    handleVisibility = false;
                }

                trail.material.SetFloat(CProjectileShaderValues.ColorTintWeight, trailTintWeight);
            }
        }

        private void UpdateMove() {
            // Length of the last step; both casts cover exactly that segment, which is zero on the
            // first frame after BaseInit.
            var frameDistance = Vector3.Distance(previousPosition, currentPosition);

            if (isActive) {
                // The forward cast finds colliders that the projectile entered during the last
                // step.
                int hits = Physics.RaycastNonAlloc(previousPosition, currentPosition - previousPosition, tempHitsArray,
                    frameDistance, collisionLayerMask);
                ProcessHits(hits, true);
            }

            // Checked again because the forward pass may have disabled the projectile. The reverse
            // cast finds colliders whose far side lies on the segment, which a cast starting
            // inside them would miss.
            if (isActive) {
                int hits = Physics.RaycastNonAlloc(currentPosition, previousPosition - currentPosition, tempHitsArray,
                    frameDistance, collisionLayerMask);

                ProcessHits(hits, false);
            }

            previousPosition = currentPosition;
            // The move comes after the casts, so the next frame tests the step taken here.
            currentPosition += Time.deltaTime * speed * direction;
            trans.position = currentPosition;
        }

        private void ProcessHits(int pHits, bool pFrontHit) {
            if (pHits > 0) {
                // Only the first pHits entries of the reused 20-slot buffer are valid, so only
                // those are sorted, nearest to the starting position first.
                distanceComparer.Init(startingPosition);
                Array.Sort(tempHitsArray, 0, pHits, distanceComparer);
                for (int i = 0; i < pHits; i++) {
                    if (tempHitsArray[i].transform.root == shooter.transform.root) continue;

                    // When DoHit returns true, the projectile stops and the remaining farther hits
                    // are ignored.
                    if (DoHit(tempHitsArray[i], pFrontHit)) {
                        DisableProjectile();
                        return;
                    }
                }
            }
        }

        protected void DisableProjectile() {
            doDestroy = true;
            isActive = false;
            // Starts the fade-out from the current distance instead of from the range.
            destroyDistance = roughlyDistance;
        }

        protected abstract void DestroyProjectile();

        protected abstract bool DoHit(RaycastHit pHit, bool pFrontHit);

        private void Reset() {
            isActive = true;
            trailTintWeight = 0f;
            roughlyDistance = 0f;
            trailCuttout = 1f;
            doDestroy = false;
            handleVisibility = true;

            // Destroys any copy left from a previous use, then restores the shared material and
            // writes zero tint and full cutout to a fresh instance.
            if (trail.sharedMaterial != material) Destroy(trail.sharedMaterial);
            trail.sharedMaterial = material;
            trail.material.SetFloat(CProjectileShaderValues.ColorTintWeight, 0f);
            trail.material.SetFloat(CProjectileShaderValues.AlphaCutout, 1f);
            destroyDistance = range;
        }

        /// <summary>
        /// Looks up the shader property ids once so that SetFloat avoids string lookups.
        /// </summary>
        private static class CProjectileShaderValues {
            public static int ColorTintWeight;
            public static int AlphaCutout;

            static CProjectileShaderValues() {
                ColorTintWeight = Shader.PropertyToID("_TintWeight");
                AlphaCutout = Shader.PropertyToID("_FillAmount");
            }
        }
    }
}
