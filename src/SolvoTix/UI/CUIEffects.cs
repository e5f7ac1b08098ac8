using UnityEngine;

namespace SolvoTix
{
    // A UI particle effect (coin burst); the particle system it plays can be swapped for another one.
    public class CUIEffects : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Particle system played by CallParticleEffect.")]
        private ParticleSystem effectParticleSystem;

        public void SetParticleSystem(ParticleSystem pParticleSystem)
        {
            effectParticleSystem = pParticleSystem;
        }

        public void CallParticleEffect()
        {
            effectParticleSystem.Play();
        }
    }
}
