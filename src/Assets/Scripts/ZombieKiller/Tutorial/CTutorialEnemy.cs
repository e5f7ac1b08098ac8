/*
 * Plays 3D enemy sounds for the tutorial zombie through the shared sound manager. Each sound uses
 * the audio handle built for this object in Start.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CTutorialEnemy : MonoBehaviour
    {
        public CAudioHandle audioHandle;
        // Start is called before the first frame update
        void Start()
        {
            // Sound methods called before Start would pass a null handle.
            audioHandle = new CAudioHandle(gameObject);
        }

        /// <summary>
        /// Plays DeathRunner from the death-sound set, not a clip from the attack set.
        /// </summary>
        public void PlayAttackSound()
        {
            CZombieKiller.Instance.soundManager.PlayEnemyDeathSound3D(EGameEnemyDeathSounds.DeathRunner, audioHandle);
        }

        public void PlayIdleSound()
        {
            CZombieKiller.Instance.soundManager.PlayEnemyIdleSound3D(EGameEnemyIdleSounds.IdlePrisoner, audioHandle);
        }

        public void PlayDeathSound()
        {
            CZombieKiller.Instance.soundManager.PlayEnemyDeathSound3D(EGameEnemyDeathSounds.DeathZombieSoldier, audioHandle);
        }
        
        public void PlayDeathSound2()
        {
            CZombieKiller.Instance.soundManager.PlayEnemyDeathSound3D(EGameEnemyDeathSounds.DeathSheriff, audioHandle);
        }
    }
}
