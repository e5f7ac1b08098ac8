/*
 * Plays and stops one looping ambient sound on this GameObject. It creates its own CAudioHandle
 * lazily, keeps the AudioSource from its first successful request, and restarts that source on
 * later plays.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
    public class CPlayAmbient3DSound : MonoBehaviour {
        [SerializeField]
        EGameAmbientSoundLoops mapAmpient3dLoop;

        AudioSource cacheSoundAudioSource;

        CAudioHandle audioHandle;

        void Start()
        {
            if (audioHandle == null) {
                audioHandle = new CAudioHandle(gameObject);
            }
        }

        public void PlayAmbient()
        {
            if (audioHandle == null) {
                audioHandle = new CAudioHandle(gameObject);
            }

            // Unity's null check is also true for a destroyed source, so a new one is requested in
            // that case.
            if (cacheSoundAudioSource == null)
            {
                cacheSoundAudioSource = CSingleton<CZombieKiller>.Instance.soundManager.PlayAmbientSound3D(mapAmpient3dLoop, true, audioHandle);
            }
            else
            {
                cacheSoundAudioSource.Play();
            }
        }

        public void StopAmbient()
        {
            // Needs an earlier PlayAmbient that returned a source. While the cache is still null,
            // this throws.
            cacheSoundAudioSource.Stop();
        }
    }
}
