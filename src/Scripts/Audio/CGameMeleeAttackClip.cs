/*
 * Melee attack clip asset. It pairs a chosen EGameMeleeAttackSounds id with the melee attack
 * category of ESoundType.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game melee attack sound")]
    public class CGameMeleeAttackClip : CAudioClip
    {
        [SerializeField] EGameMeleeAttackSounds soundType;
        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameMeleeAttackSounds;
        }
    }
}
