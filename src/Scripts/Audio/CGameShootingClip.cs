/*
 * Sound asset for shooting: it gives its chosen enum value as id, under a fixed ESoundType
 * category for lookup.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game shooting sound")]
    public class CGameShootingClip : CAudioClip
    {
        [SerializeField] EGameShootingSounds soundType;
        public override int GetId()
        {
            return (int) soundType;
        }
        
        public override int GetCategory()
        {
            return (int) ESoundType.CGameShootingSounds;
        }
	}
}
