/*
 * Sound asset for the empty-weapon click: it gives its chosen enum value as id, under a fixed
 * ESoundType category.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game empty weapon sound")]
    public class CGameEmptyWeaponClip : CAudioClip
    {
        [SerializeField] EGameEmptyWeaponClickSounds soundType;
        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEmptyWeaponSounds;
        }
    }
}
