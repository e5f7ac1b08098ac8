/*
 * Enemy additional sound clip asset. It pairs a chosen EGameEnemyAdditionalSounds id with the
 * enemy additional category of ESoundType.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game enemy additional sound")]
    public class CGameEnemyAdditionalClip : CAudioClip
    {
        [SerializeField] EGameEnemyAdditionalSounds additionalEnemySoundType;
        public override int GetId()
        {
            return (int)additionalEnemySoundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEnemyAdditionalSound;
        }
    }
}
