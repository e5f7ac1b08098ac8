/*
 * Plays a one-shot explosion. It starts the required particle system, turns the light on for
 * lightDuration seconds and deactivates the object after despawnTime. The work happens in Start,
 * which Unity calls once per component, so reactivating the object does not replay it.
 */
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CExplosionScript : MonoBehaviour
    {
        [Header("Light")]
        [SerializeField]
        private Light lightFlash;

        [SerializeField]
        [Tooltip("Povinné. Particle systém, který se spustí.")]
        private ParticleSystem particles;

        [Header("Customizable Options")]
        [SerializeField]
        private float despawnTime = 10f;

        [SerializeField]
        private float lightDuration = 0.02f;

        void Awake()
        {
            CAssert.IsAssigned(particles);
        }

        void Start()
        {
            StartCoroutine(DisableTimer());
            StartCoroutine(LightFlash());
            // Activate particle system
            particles.Play();
        }

        IEnumerator LightFlash()
        {
            lightFlash.GetComponent<Light>().enabled = true;
            yield return new WaitForSeconds(lightDuration);
            lightFlash.GetComponent<Light>().enabled = false;
        }

        IEnumerator DisableTimer()
        {
            yield return new WaitForSeconds(despawnTime);
            // Deactivates instead of destroying, leaving the object in the scene.
            gameObject.SetActive(false);
        }

    }
}
