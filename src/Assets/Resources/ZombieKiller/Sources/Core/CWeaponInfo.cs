/*
 * Marks a GameObject with the weapon id it stands for.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CWeaponInfo : MonoBehaviour
    {
        public EWeaponId gun;
    }
}
