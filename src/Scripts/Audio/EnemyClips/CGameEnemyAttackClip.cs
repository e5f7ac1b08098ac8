/*
 * Enemy attack clip asset. It pairs a chosen EGameEnemyAttackSounds id with the enemy attack
 * category of ESoundType.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game enemy attack sound")]
    public class CGameEnemyAttackClip : CAudioClip
    {
        [SerializeField] EGameEnemyAttackSounds attackSoundType;
        public override int GetId()
        {
            return (int)attackSoundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEnemyAttackSound;
        }
    }
}
