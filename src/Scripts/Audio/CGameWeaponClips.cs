/*
 * Four weapon clip asset types. Each pairs an id from its own enum with a fixed ESoundType
 * category, and these are the same enums that the manager's casing, empty-click, reload and
 * shooting play methods take.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Casing shell clips, with ids from EGameCasingsShellsSounds.
    /// </summary>
    [CreateAssetMenu(menuName = "Audio/Game casings shells sound")]
    public class CGameCasingsShellsClip : CAudioClip
    {
        [SerializeField] EGameCasingsShellsSounds soundType;
        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameCasingsShellsSounds;
        }
    }

    /// <summary>
    /// Empty-weapon click clips, with ids from EGameEmptyWeaponClickSounds under the
    /// CGameEmptyWeaponSounds category.
    /// </summary>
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

    /// <summary>
    /// Reload clips, whose enum is the one PlayWeaponReloadSound2D and PlayWeaponReloadSound3D
    /// accept.
    /// </summary>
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

    /// <summary>
    /// Shooting clips, whose enum is the one the weapon fire play methods accept.
    /// </summary>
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
