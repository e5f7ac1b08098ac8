/*
 * Player sound clip asset. It pairs a chosen EGamePlayerSounds id with the player category of
 * ESoundType.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game player sound")]
    public class CGamePlayerClip : CAudioClip
    {
        [SerializeField] EGamePlayerSounds soundType;
        public override int GetId()
        {
            return (int) soundType;
        }

        public override int GetCategory()
        {
            return (int) ESoundType.CGamePlayerSounds;
        }
    }
}
