/*
 * Spawns a pooled blood effect of the requested type at this object's position with a random
 * rotation, and returns it to the pool after 5 seconds. A splash sound plays only while the object
 * is active in the hierarchy.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CTutorialSpawnBlood : MonoBehaviour
    {
        private CAudioHandle audioHandle;

        private void Start()
        {
            audioHandle = new CAudioHandle(gameObject);
        }

        public void SpawnBlood(EBlood bloodType)
        {
            SpawnBloodOfType(bloodType);
        }

        private void SpawnBloodOfType(EBlood bloodType)
        {
            // Only the sound depends on this check; the effect still spawns when the object is
            // inactive.
            if(gameObject.activeInHierarchy)
                CZombieKiller.Instance.soundManager.PlayEnemyAttackSound3D(EGameEnemyAttackSounds.BloodSplash, audioHandle);
            
            // The enum value is cast straight to the pool id, so EBlood members must match the
            // pool's ids.
            GameObject effect = CZombieKiller.Instance.poolManager.Blood.Get<CBloodPoolId>((int) bloodType, true).gameObject;
            effect.transform.position = gameObject.transform.position;
            effect.transform.rotation = Random.rotation;
            CZombieKiller.Instance.poolManager.ReturnToPoolInTime(CZombieKiller.Instance.poolManager.Blood, effect, 5f);
            effect.SetActive(true);
        }

    }
}
