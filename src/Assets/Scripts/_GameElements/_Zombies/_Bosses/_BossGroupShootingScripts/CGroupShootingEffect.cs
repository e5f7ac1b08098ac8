/*
 * Builds groups of empty "shooter" objects scattered around inspector-set group positions, then
 * imitates off-screen gunfire with them. Each shot casts a ray from a random shooter toward a
 * random target transform, fires a pooled tracer and plays a 3D gun sound. Awake validates the
 * configuration and Start builds the shooters only if validation passed. PlayShootingEffect starts
 * an endless firing loop. StopShootingEffect stops that loop and plays a closing burst whose gaps
 * grow longer. shootingGroups (config) and shootingGroupsLists (spawned shooters) are parallel
 * arrays indexed by the same group index.
 */
using SolvoTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZombieKiller
{
    public class CGroupShootingEffect : CExtendedMonoBehaviour
    {
        /// <summary>
        /// Runtime record of one spawned shooter; range and spread are copied from its group when
        /// the shooter is created, so later inspector edits do not reach existing shooters.
        /// </summary>
        private class Shooter
        {
            private readonly GameObject shooterObject;
            private readonly float targetSpread;
            private readonly float fireRange;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="pShooterObject">Shooter prefab.</param>
            /// <param name="targetSpread">Target spread of shooter.</param>
            /// <param name="fireRange">Fire range of shooter.</param>
            public Shooter(GameObject pShooterObject, float targetSpread, float fireRange)
            {
                shooterObject = pShooterObject;
                this.targetSpread = targetSpread;
                this.fireRange = fireRange;
            }

            /// <summary>
            /// Shooter gameobject.
            /// </summary>
            public GameObject ShooterObject => shooterObject;

            /// <summary>
            /// Target spread of shooter.
            /// </summary>
            public float TargetSpread => targetSpread;

            /// <summary>
            /// Fire range of shooter
            /// </summary>
            public float FireRange => fireRange;
        }

        /// <summary>
        /// Inspector configuration for one group; the -1 defaults act as "not set" markers that
        /// InnitialCheckAsserts rejects because they are negative.
        /// </summary>
        [System.Serializable]
        private class ShootingGroup
        {
            [SerializeField]
            [Tooltip("Povinné! Shooting group position.")]
            private Transform positionGroup;

            [SerializeField]
            [Tooltip("Povinné! Target postions.")]
            private Transform[] positionsTarget;

            [SerializeField]
            [Tooltip("Povinné! Number of group shooters.")]
            private int numberOfShooters = -1;
            [SerializeField]
            [Tooltip("Povinné! Spawning radius for shooting group.")]
            private float radiusGroup = -1;
            [Tooltip("Povinné! Spread of shooters.")]
            [SerializeField]
            private float targetSpread = -1;
            [SerializeField]
            [Tooltip("Povinné! Maximal shooting range of group.")]
            private float fireRange = -1;

            public int NumberOfShooters => numberOfShooters;

            public Transform PositionGroup => positionGroup;

            public float RadiusGroup => radiusGroup;

            public float TargetSpread => targetSpread;

            public float FireRange => fireRange;

            public Transform[] PositionsTarget => positionsTarget;
        }

        /// <summary>
        /// Only checked for assignment; shooters are parented under each group's PositionGroup
        /// rather than under this object.
        /// </summary>
        [SerializeField]
        [Tooltip("Reference to all shooting effects holder.")]
        private GameObject shootersHolder;

        [Space(10f)]
        [SerializeField]
        private ShootingGroup[] shootingGroups;

        /// <summary>
        /// One list per shootingGroups entry at the same index, created in InitShootingGroupsLists
        /// and filled by InitializeGroup.
        /// </summary>
        private List<Shooter>[] shootingGroupsLists;

        /// <summary>
        /// Becomes true only when every group passes validation; Start reads it to decide whether
        /// to build shooters.
        /// </summary>
        private bool initialCheckPassed = false;

        CAudioHandle audioHandle;

        /// <summary>
        /// Handle to the running SimpleShooting loop, so StopShootingEffect can stop that exact
        /// coroutine.
        /// </summary>
        Coroutine lastRoutine;

        /// <summary>
        /// Validation runs in Awake so the flag is settled before Start, which Unity calls after
        /// every Awake.
        /// </summary>
        void Awake()
        {
            audioHandle = new CAudioHandle(gameObject);
            InnitialCheckAsserts();
        }

        void Start()
        {
            if (initialCheckPassed)
            {
                InitEffect();
            }
        }

        /// <summary>
        /// Needs the shooters built in Start, because each shot picks a shooter from
        /// shootingGroupsLists.
        /// </summary>
        public void PlayShootingEffect()
        {
            lastRoutine = StartCoroutine(SimpleShooting());
        }

        /// <summary>
        /// Expects PlayShootingEffect to have run first, so that lastRoutine holds the loop to
        /// stop.
        /// </summary>
        public void StopShootingEffect()
        {
            StopCoroutine(lastRoutine);
            StartCoroutine(FinishSimpleShooting());
        }

        void InitEffect()
        {
            InitShootingGroupsLists();
            InstantiateShooters();
        }

        void InitShootingGroupsLists()
        {
            // Sized to match shootingGroups, so group i's shooters land in list i.
            shootingGroupsLists = new List<Shooter>[shootingGroups.Length];
            for (int i = 0; i < shootingGroupsLists.Length; i++)
            {
                shootingGroupsLists[i] = new List<Shooter>();
            }
        }

        /// <summary>
        /// Insatntiates all shooters inside all groups iteratively.
        /// </summary>
        void InstantiateShooters()
        {
            for (int i = 0; i < shootingGroups.Length; i++)
            {

                ShootingGroup sg = shootingGroups[i];

                InitializeGroup(sg.NumberOfShooters, sg.PositionGroup, sg.RadiusGroup, sg.TargetSpread, sg.FireRange, sg.PositionsTarget, i);
            }
        }
        /// <summary>
        /// Initializes group of shooters.
        /// </summary>
        /// <param name="numberOfShooters">Number of shooters in group.</param>
        /// <param name="spawnpoint">Origin of shooters.</param>
        /// <param name="radiusOfShooterFromSpawnpoint">Spawn radius of shooters.</param>
        /// <param name="targetSpread">Target spread of shooters.</param>
        /// <param name="fireRange">Fire range of shooters</param>
        /// <param name="indexOfGroup">Index of group.</param>
        void InitializeGroup(int numberOfShooters, Transform spawnpoint, float radiusOfShooterFromSpawnpoint, float targetSpread, float fireRange, Transform[] positionsOfTargets, int indexOfGroup)
        {
            // Creates numberOfShooters objects; with 0 the loop body never runs.
            for (int i = 0; i < numberOfShooters; i++)
            {
                GameObject shooterGo = new GameObject("Shooter " + i + " group " + indexOfGroup);
                // Because worldPositionStays is false, the new object's local position starts at
                // zero relative to the group transform.
                shooterGo.transform.SetParent(spawnpoint.transform, false);
                // Offsets x and z independently by up to ±radius and keeps y, so shooters fill a
                // square on the group's plane; radius 2 gives x and z each in [-2, 2].
                shooterGo.transform.localPosition = new Vector3(shooterGo.transform.localPosition.x + Random.Range(-radiusOfShooterFromSpawnpoint, radiusOfShooterFromSpawnpoint), shooterGo.transform.localPosition.y, shooterGo.transform.localPosition.z + Random.Range(-radiusOfShooterFromSpawnpoint, radiusOfShooterFromSpawnpoint));
                Shooter shooter = new Shooter(shooterGo, targetSpread, fireRange);
                shootingGroupsLists[indexOfGroup].Add(shooter);
            }
        }

        /// <summary>
        /// Endless loop: after a 0.07–0.22 s pause it fires a burst of 1–5 shots (the integer
        /// Random.Range excludes 6), each from an independently chosen group.
        /// </summary>
        IEnumerator SimpleShooting()
        {
            while (true)
            {
                yield return new WaitForSeconds(Random.Range(0.07f, 0.22f));

                int tmpRandomCount = Random.Range(1, 6);

                for (int i = 0; i < tmpRandomCount; i++)
                {

                    int groupWithIndex = Random.Range(0, shootingGroups.Length);
                    FireWithRandomShooterFromGroup(groupWithIndex);

                    // Bursts of 1 or 2 use the single-gun sound with longer gaps (0.07–0.15 s);
                    // bursts of 3–5 use the assault sound with shorter gaps (0.02–0.12 s).
                    if (tmpRandomCount <= 2)
                    {
                        CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.ShootingGun, audioHandle);
                        yield return new WaitForSeconds(Random.Range(0.07f, 0.15f));
                    }
                    else
                    {
                        CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.ShootingAssault, audioHandle);
                        yield return new WaitForSeconds(Random.Range(0.02f, 0.12f));
                    }

                }
            }
        }

        /// <summary>
        /// Closing burst of 5–10 rounds with two shots per round; the gaps are multiplied by i, so
        /// round 0 fires without delay and later rounds slow down (at i = 4 the first gap is
        /// 0.28–0.6 s).
        /// </summary>
        IEnumerator FinishSimpleShooting()
        {
            yield return new WaitForSeconds(Random.Range(0.07f, 0.9f));

            int tmpRandomCount = Random.Range(5, 11);

            for (int i = 0; i < tmpRandomCount; i++)
            {
                int groupWithIndex = Random.Range(0, shootingGroups.Length);
                FireWithRandomShooterFromGroup(groupWithIndex);
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.ShootingGun, audioHandle);
                yield return new WaitForSeconds(Random.Range(0.07f, 0.15f) * i);

                groupWithIndex = Random.Range(0, shootingGroups.Length);
                FireWithRandomShooterFromGroup(groupWithIndex);
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.ShootingAssault, audioHandle);
                yield return new WaitForSeconds(Random.Range(0.02f, 0.12f) * i);
            }
        }

        /// <summary>
        /// Picks a random shooter in the group and a random target of that group, then casts a ray
        /// limited to the shooter's FireRange; targets farther away than that take the miss path.
        /// </summary>
        void FireWithRandomShooterFromGroup(int groupIndex)
        {
            Shooter shooter = shootingGroupsLists[groupIndex].RandomValue();

            Vector3 rayOrigin = shooter.ShooterObject.transform.position;

            // PositionsTarget is non-empty and null-free once validation passed; the integer
            // Random.Range excludes Length, so the index is always valid.
            Vector3 targetPosition = shootingGroups[groupIndex].PositionsTarget[Random.Range(0, shootingGroups[groupIndex].PositionsTarget.Length)].position;
            Vector3 rayDirection = (targetPosition - rayOrigin).normalized;

            RaycastHit hit;

            GameObject trail = CSingleton<CZombieKiller>.Instance.poolManager.Projectile.Get<CProjectilePoolId>((int)EProjectilePoolId.TracerImpactSphere, true).gameObject;
            // The tracer starts at the ray origin, which the trail helpers depend on when they
            // measure distance.
            trail.transform.position = shooter.ShooterObject.transform.position;
            trail.transform.rotation = Quaternion.identity;

            if (Physics.Raycast(rayOrigin, rayDirection, out hit, shooter.FireRange))
            {

                // Only colliders with a CPartialDamageHandler react; they get the hit point and a
                // direction pointing back toward the shooter, with zero passed for the numeric
                // arguments.
                CPartialDamageHandler cPartial = hit.collider.GetComponent<CPartialDamageHandler>();
                if (cPartial != null)
                {
                    cPartial.HitPosition(hit.point);
                    cPartial.RecievePartialDamage(0, -rayDirection, 0, false, false);
                }

                ShowRaycastedTrail(trail, hit, shooter.FireRange);
            }
            else
            {
                ShowNonRaycastedTrail(trail, rayOrigin, rayDirection, shooter.FireRange);

            }
        }

        /// <summary>
        /// Schedules the tracer's return to the pool after 0.3 s, scales the trail length by how
        /// far the hit is relative to range, and pushes the tracer toward the hit point.
        /// </summary>
        void ShowRaycastedTrail(GameObject trailGo, RaycastHit hit, float shooterRange)
        {
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

            float distanceTmp = Vector3.Distance(trailGo.transform.position, hit.point);

            // Hits closer than 7 units get no trail; otherwise time = distance/range × 0.1, so a
            // hit 20 units away with range 50 gives 0.08 s.
            if (distanceTmp < 7)
            {
                trailGo.GetComponent<TrailRenderer>().time = 0f;
            }
            else
            {
                trailGo.GetComponent<TrailRenderer>().time = ((distanceTmp / shooterRange) * 0.2f) / 2;
            }


            trailGo.SetActive(true);

            // Force is proportional to the unnormalized offset, so farther hits launch the tracer
            // harder.
            trailGo.GetComponent<Rigidbody>().AddForce((hit.point - trailGo.transform.position) * 100);

            trailGo = null;
        }

        /// <summary>
        /// Miss path: the end point is the ray origin plus direction × range, and the tracer sits
        /// at the ray origin.
        /// </summary>
        void ShowNonRaycastedTrail(GameObject trailGo, Vector3 rayOrigin, Vector3 rayDirection, float shooterRange)
        {
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

            // With a normalized direction this distance equals shooterRange, so the trail time
            // works out to 0.1 s when range ≥ 7 and to 0 otherwise.
            float distanceTmp = Vector3.Distance(trailGo.transform.position, rayOrigin + (rayDirection * shooterRange));

            if (distanceTmp < 7)
            {
                trailGo.GetComponent<TrailRenderer>().time = 0f;
            }
            else
            {
                trailGo.GetComponent<TrailRenderer>().time = ((distanceTmp / shooterRange) * 0.2f) / 2;
            }

            trailGo.SetActive(true);

            trailGo.GetComponent<Rigidbody>().AddForce((rayOrigin + rayDirection * shooterRange - trailGo.transform.position) * 100);

            trailGo = null;
        }

        /// <summary>
        /// Stops at the first invalid group and leaves initialCheckPassed false, so Start then
        /// builds no shooters at all.
        /// </summary>
        void InnitialCheckAsserts()
        {
            CAssert.IsAssigned(shootersHolder);

            if (shootingGroups.Length == 0)
            {
                CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> " + shootingGroups + " length is 0");
                return;
            }

            for (int i = 0; i < shootingGroups.Length; i++)
            {
                if (shootingGroups[i].PositionGroup == null)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " positionGroup is NULL");
                    return;
                }

                // Zero shooters passes this check; only negative counts, such as the -1 default,
                // are rejected.
                if (shootingGroups[i].NumberOfShooters < 0)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " numberOfShooters < 0");
                    return;
                }

                if (shootingGroups[i].RadiusGroup < 0f)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " radiusGroup < 0");
                    return;
                }

                if (shootingGroups[i].TargetSpread < 0f)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " targetSpread < 0");
                    return;
                }

                if (shootingGroups[i].FireRange < 0f)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " fireRange < 0");
                    return;
                }

                if (shootingGroups[i].PositionsTarget.Length == 0)
                {
                    CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " is initialized but PositionsTarget.Length == 0");
                    return;
                }

                for (int j = 0; j < shootingGroups[i].PositionsTarget.Length; j++)
                {
                    if (shootingGroups[i].PositionsTarget[j] == null)
                    {
                        CDebug.LogError("CGroupShootingEffect -> InnitialCheckAsserts() -> Shooting group with index -> " + i + " is initialized but PositionsTarget with index " + j + " is NULL");
                        return;
                    }
                }
            }

            // Reached only when every group and every target passed.
            initialCheckPassed = true;
        }

    }
}
