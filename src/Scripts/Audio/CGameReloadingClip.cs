/*
 * Sound asset for reloading: it gives its chosen enum value as id, under a fixed ESoundType
 * category for lookup.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game reloading sound")]
    public class CGameReloadingClip : CAudioClip
    {
        [SerializeField] EGameReloadingSounds soundType;
        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameReloadingSounds;
        }
    }
}
