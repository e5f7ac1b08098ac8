/*
 * Drives a tutorial gun that fires one shot per call to FireOnce, or every 20th frame when the
 * test flag is set. Start creates the audio handle, asserts the scene references and switches
 * child lights by quality before enabling test fire. A shot optionally ejects a pooled casing,
 * flashes the muzzle sprites and particles, plays the fire sound and casts a 20-unit ray; the hit
 * point goes to a CTutorialPartialDamageHandler, and a pooled bullet trail flies along the ray.
 * Every pooled object is handed back to the pool after a fixed delay. SplashBloodLeg is a separate
 * effect of blood and an axe-hit sound.
 */
using SolvoTix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace ZombieKiller {

    /*------------------------
     * [Description]
     * Shooting from own gun for Zombie Killer.
     *------------------------*/
    public class CTutorialShooting : CExtendedMonoBehaviour {

        [HeaderAttribute("Muzzleflash Holders")]
        [SerializeField]
        private bool TESTME;

        [HeaderAttribute("Muzzleflash Holders")]
        [SerializeField]
        private SpriteRenderer sideMuzzleRenderer;
        [SerializeField]
        private SpriteRenderer topMuzzleRenderer;
        [SerializeField]
        private SpriteRenderer frontMuzzleRenderer;
        [SerializeField]
        private Sprite[] muzzleflashSideSprites;

        [SerializeField, HeaderAttribute("Particle System")]
        private ParticleSystem sparkParticles;
        [SerializeField]
        private ParticleSystem smokeParticles;

        [HeaderAttribute("Spawn point Bullet")]
        [SerializeField]
        private Transform bulletSpawnpoint;

        [HeaderAttribute("Spawn point Casing/Shell")]
        [SerializeField]
        private Transform casingShellSpawnpoint;
        [SerializeField]
        private ECasingShell casingShellType;
        [SerializeField]
        private bool useCasingShell;

        [HeaderAttribute("Audio")]
        [SerializeField]
        private EGameCasingsShellsSounds casingShellTypeSound;
        [SerializeField]
        private EGameShootingSounds gameShootingSound;
        [NonSerialized]
        private CAudioHandle audioHandle;
        /// <summary>
        /// Set only at the end of Start, so test fire in Update never runs before the audio handle
        /// and checks exist.
        /// </summary>
        private bool updateCanFireTest;


        [SerializeField]
        private CTutorialSpawnBlood rightLegBloodSplash;

        #region Casing shell physic
        [SerializeField]
        private bool useForceOnCasingShells = true;
        /// <summary>
        /// Lower bound of the random force pushed on each ejected casing, with casingForceMax as
        /// the upper.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne! Casing force - min")]
        private float casingForceMix = 40;
        [SerializeField]
        [Tooltip("Povinne! Casing force - max")]
        private float casingForceMax = 55;
        /// <summary>
        /// Chooses the eject direction in EjectShell: up and to the right, or mostly up and
        /// slightly backward.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne! force on casings default to right, if false than to behind")]
        private bool defaultDirection = true;
        [SpaceAttribute(10)]
        [SerializeField]
        [Tooltip("Povinne! Ejected casing shells have random rotation")]
        private bool casingShellsRandomRotation = true;
        #endregion

        /// <summary>
        /// Length of the shot ray and the distance that scales the trail timing in
        /// ShowRaycastedTrail.
        /// </summary>
        private float weaponRange = 20.0f;
        private float minimalDistanceToSeeTrail = 2.0f;

        #region Mono
        private void Awake() {
        }

        private void Update() {
            // Fires every 20th frame, about three shots a second at 60 frames per second.
            if (Time.frameCount % 20 == 0 && updateCanFireTest) {
                if (TESTME) {
                    Fire();
                }
            }
        }

        private void Start() {
            audioHandle = new CAudioHandle(this.gameObject);
            InitialCheck();
            SettingsLightCheck();
            updateCanFireTest = true;
        }
        #endregion

        #region Init
        private void InitialCheck() {

            CAssert.IsAssigned(bulletSpawnpoint);
            if (useCasingShell) {
                CAssert.IsAssigned(casingShellSpawnpoint);
            }

            CAssert.IsAssigned(sideMuzzleRenderer);
            CAssert.IsAssigned(topMuzzleRenderer);
            CAssert.IsAssigned(frontMuzzleRenderer);
            CAssert.IsAssigned(muzzleflashSideSprites);
            CAssert.IsAssigned(sparkParticles);
            CAssert.IsAssigned(smokeParticles);
        }

        public void SettingsLightCheck() {
            // Lights stay on for every quality level but 0; being public, it can be called again
            // after a quality change.
            EnableLights(CSingleton<CZombieKiller>.Instance.settings.Quality != 0);
        }
        #endregion

        #region Fire region
        public void FireOnce() {
            Fire();
        }

        public void SplashBloodLeg()
        {
            // Spawns one headshot and two body splashes at the right leg, then plays the axe-hit
            // sound.
            rightLegBloodSplash.SpawnBlood(EBlood.Headshot);
            rightLegBloodSplash.SpawnBlood(EBlood.Body);
            rightLegBloodSplash.SpawnBlood(EBlood.Body);
            PlayHitAxeSound();
        }

        private void PlayHitAxeSound() {
            // The sound is skipped while this object is inactive.
            if (this.gameObject.activeSelf)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.TutorialAxeHit, audioHandle);
            }
        }

        private void Fire() {
            if (useCasingShell) {
                EjectShell();
            }

            CreateMuzzle();

            EffectsOfFiring();

            ShootWithRaycast();
        }

        private void EjectShell() {
            //get casing casingShellSpawnpoint and instantiate shell or casing
            Transform casingTransform = casingShellSpawnpoint;

            // Takes a casing of the configured type from the pool by its int id.
            GameObject shell = CSingleton<CZombieKiller>.Instance.poolManager.CasingShells.Get<CCasingsShellsId>((int)casingShellType, true).gameObject;
            shell.transform.position = casingTransform.position;

            if (casingShellsRandomRotation) {
                shell.transform.rotation = UnityEngine.Random.rotation;
            } else {
                // Rotates by -90 on x, relative to whatever rotation the pooled shell already has.
                shell.transform.Rotate(new Vector3(-90, 0, 0));
            }

            //return casing shell to pool
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.CasingShells, shell, 4.0f);

            //aktivovat casing shell
            shell.SetActive(true);

            Quaternion eject = Quaternion.identity;
            if (defaultDirection) {
                // With the default direction, the push goes along right + up, 45 degrees between
                // them; otherwise it goes along 0.3 back + 1.5 up, about 11 degrees back from
                // vertical.
                eject = Quaternion.LookRotation(transform.right + transform.up);
            } else {
                eject = Quaternion.LookRotation(0.3f * -transform.forward + 1.5f * transform.up);
            }
            //apply force
            if (useForceOnCasingShells) {
                // eject * forward gives the unit eject direction, scaled by a random force between
                // casingForceMix and casingForceMax, 40 to 55 by default.
                shell.GetComponent<Rigidbody>().AddForce(eject * Vector3.forward * UnityEngine.Random.Range(casingForceMix, casingForceMax));
            }

            StartCoroutine(CasingShellSound());
        }

        private IEnumerator CasingShellSound() {
            // The casing sound comes 0.5 seconds after ejection.
            yield return new WaitForSeconds(0.5f);
            CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponCasingShellsSound3D(casingShellTypeSound, audioHandle);
        }

        private void CreateMuzzle() {
            StartCoroutine(MuzzleFlash(sideMuzzleRenderer, topMuzzleRenderer, frontMuzzleRenderer, sparkParticles, smokeParticles));
        }

        private IEnumerator MuzzleFlash(SpriteRenderer sideMuzzle, SpriteRenderer topMuzzle, SpriteRenderer frontMuzzle, ParticleSystem sparks, ParticleSystem smoke) {

            //set random number for muzzleflash side and top texture
            sideMuzzle.sprite = muzzleflashSideSprites[UnityEngine.Random.Range(0, muzzleflashSideSprites.Length)];
            topMuzzle.sprite = muzzleflashSideSprites[UnityEngine.Random.Range(0, muzzleflashSideSprites.Length)];

            //enable the muzzle flash gameobjects
            sideMuzzle.enabled = true;
            // The front renderer keeps its sprite; only side and top are randomized.
            topMuzzle.enabled = true;
            frontMuzzle.enabled = true;

            //play particle systems
            sparks.Play();
            smoke.Play();

            //show muzzleflash
            yield return new WaitForSeconds(0.03f);

            //disable the muzzle flash gameobjects
            sideMuzzle.enabled = false;
            topMuzzle.enabled = false;
            frontMuzzle.enabled = false;
        }

        private void EnableLights(bool enable) {
            // Passing true also reaches lights on inactive children.
            foreach (Light light in GetComponentsInChildren<Light>(true)) {
                light.enabled = enable;
            }
        }

        private void EffectsOfFiring() {
            // A random value between 0.9 and 1.1 is passed with each shot's fire sound.
            CSingleton<CZombieKiller>.Instance.soundManager.PlayWeaponFireSound3D(gameShootingSound, audioHandle, UnityEngine.Random.Range(0.9f, 1.1f));
        }

        private void ShootWithRaycast() {
            //ulozim si spawnpointu potrebne veci
            Vector3 rayOrigin = bulletSpawnpoint.position;
            Vector3 rayDirection = bulletSpawnpoint.forward.normalized;
            RaycastHit hit;
            // The trail is taken from the pool and placed at the muzzle before the cast, so both
            // branches below get one.
            GameObject trail = CSingleton<CZombieKiller>.Instance.poolManager.Projectile.Get<CProjectilePoolId>((int)EProjectile.ProjectileBullet,true).gameObject;
            trail.transform.position = bulletSpawnpoint.position;

            if (Physics.Raycast(rayOrigin, rayDirection, out hit, weaponRange)) {
                // Only a handler on the hit collider's own object is found; it receives the world
                // hit point.
                CTutorialPartialDamageHandler partialDamage = hit.collider.GetComponent<CTutorialPartialDamageHandler>();
                if (partialDamage != null) {
                    partialDamage.HitPosition(hit.point);
                }

                ShowRaycastedTrail(trail, hit);
            } else {
                ShowNonRaycastedTrail(trail, rayOrigin, rayDirection);
            }
        }

        /// <summary>
        /// On a miss, the trail simply flies along the ray with force 1500 and goes back to the
        /// pool after 0.3 seconds.
        /// </summary>
        private void ShowNonRaycastedTrail(GameObject trailGo, Vector3 rayOrigin, Vector3 rayDirection) {
            //return projectile to pool
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

            //nastavim trail casy na spravne
            trailGo.GetComponent<TrailRenderer>().time = 0.035f;
            //zaktivujem projectile
            trailGo.SetActive(true);
            //pridam mu rigidbody force
            trailGo.GetComponent<Rigidbody>().AddForce(rayDirection * 1500);
        }

        /// <summary>
        /// Unlike a miss, the trail is aimed at the hit point itself, and its flight is cut short
        /// by a timer scaled to the hit distance.
        /// </summary>
        private void ShowRaycastedTrail(GameObject trailGo, RaycastHit hit) {
            //return projectile to pool
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Projectile, trailGo, 0.3f);

            //vypocitam vzdialenost medzi koncom trail a meria raycast
            float distanceHit = Vector3.Distance(trailGo.transform.position, hit.point);
            //nastavim trail casy na spravne
            trailGo.GetComponent<TrailRenderer>().time = 0.035f;
            //zaktivujem projectile
            trailGo.SetActive(true);
            //pridam mu rigidbody force
            trailGo.GetComponent<Rigidbody>().AddForce((hit.point - trailGo.transform.position).normalized * 1500);

            //vypocitam cas v ktorom sa ma trail domalovat aby to nevyzeralo ze lieta prilis velkou rychlostou
            float time = (distanceHit / weaponRange) * 0.2f * 1.35f;

            // The time is distance / range * 0.27; a hit 10 units away gives 10 / 20 * 0.27 =
            // 0.135 seconds.
            if (time > 0.28f) {
                trailGo = null;
                return;
            }

            //spustim trail timer po konci ktoreho nastvimm hodnoty v trail na nulu aby som to znova mohol pouzivat
            Timer(() => {
                if (trailGo != null && trailGo.GetComponent<Rigidbody>() != null) {
                    trailGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    trailGo = null;
                }
            }, time);
        }
        #endregion
    }
}
