/*
 * Turns a hit on a tutorial body part into a blood splash sound and a pooled blood effect at the
 * hit point. The serialized body part chooses which pool entry is used. The effect is placed,
 * given a random rotation and scheduled to return to the pool after 1.2 seconds, all before it is
 * activated.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CTutorialPartialDamageHandler : MonoBehaviour
    {
        private CAudioHandle audioHandle;

        /// <summary>
        /// Left unset, this defaults to Body, the enum's first member, which picks pool entry 1.
        /// </summary>
        [SerializeField] private ETutBodyPart tutBodyPart;
         
        private void Start()
        {
            audioHandle = new CAudioHandle(gameObject);
        }

        public void HitPosition(Vector3 point)
        {
            DoHitEffects(point);
        }

        private void DoHitEffects(Vector3 position)
        {
            CZombieKiller.Instance.soundManager.PlayEnemyAttackSound3D(EGameEnemyAttackSounds.BloodSplash, audioHandle);
            GameObject effect = null;
            if (tutBodyPart == ETutBodyPart.Head)
            {
                effect = CZombieKiller.Instance.poolManager.Blood.Get<CBloodPoolId>(2, true).gameObject;
            } else {
                effect = CZombieKiller.Instance.poolManager.Blood.Get<CBloodPoolId>(1, true).gameObject;
            }
            effect.transform.position = position;
            effect.transform.rotation = Random.rotation;
            CZombieKiller.Instance.poolManager.ReturnToPoolInTime(CZombieKiller.Instance.poolManager.Blood, effect, 1.2f);
            effect.SetActive(true);
        }

        private enum ETutBodyPart
        {
            Body,
            Head
        }
    }
}
