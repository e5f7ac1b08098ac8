/*
 * Enemy death clip asset. It pairs a chosen EGameEnemyDeathSounds id with the enemy death category
 * of ESoundType.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game enemy death sound")]
    public class CGameEnemyDeathClip : CAudioClip
    {
        [SerializeField] EGameEnemyDeathSounds deathEnemySoundType;
        public override int GetId()
        {
            return (int)deathEnemySoundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEnemyDeathSound;
        }
    }
}
