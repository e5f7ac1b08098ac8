/*
 * Enemy idle clip asset. It pairs a chosen EGameEnemyIdleSounds id with the enemy idle category of
 * ESoundType.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game enemy idle sound")]
    public class CGameEnemyIdleClip : CAudioClip
    {
        [SerializeField] EGameEnemyIdleSounds idleEnemySoundType;
        public override int GetId()
        {
            return (int)idleEnemySoundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEnemyIdleSound;
        }
    }
}
