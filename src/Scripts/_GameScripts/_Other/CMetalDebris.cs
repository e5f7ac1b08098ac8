/*
 * Plays a 3D metal-debris sound when the object collides with something, capped at
 * maxSoundsToPlay. The counter is never reset, so repeated bounces stop making sound for the rest
 * of the object's life.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CMetalDebris : MonoBehaviour
    {

        CAudioHandle audioHandle;

        int numSoundsPlayed = 0;
        int maxSoundsToPlay = 3;

        void Awake()
        {
            audioHandle = new CAudioHandle(gameObject);
        }

        void OnCollisionEnter(Collision collision)
        {
            if(numSoundsPlayed < maxSoundsToPlay)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnvironmentSound3D(EGameEnvironmentSounds.MetalDebris, audioHandle);
                numSoundsPlayed++;
            }
        }

    }
}
