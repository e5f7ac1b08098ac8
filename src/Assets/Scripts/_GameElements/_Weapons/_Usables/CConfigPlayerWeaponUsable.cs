using UnityEngine;

namespace ZombieKiller
{
    // This attribute allows you to create CConfigPlayerWeaponUsable instances in the Assets Create Menu
    [CreateAssetMenu(menuName = "Configs/Weapon usable")]
    public class CConfigPlayerWeaponUsable : CConfigPlayerWeaponBase
    {

        /// <summary>
        /// Spacing and header only group these fields in the Inspector; they do not change the
        /// serialized values.
        /// </summary>
        [Space(10f)]
        [Header("<<<USABLE REGION>>>")]
        [Space(10f)]
        /// <summary>
        /// The effect number which is used for example for animations of melee or artifacts etc.
        /// </summary>
        public int effectNumber;

        /// <summary>
        /// Ak nechceme klikat stale znova bez releasu, nastavit na false, pre deployable DYNAMITE nastavit na flase
        /// </summary>
        public bool repeatOnHold = true;

    }
}
