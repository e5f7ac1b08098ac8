/*
 * Sound asset for casings and shells: it gives the audio system its chosen enum value as id, under
 * a fixed ESoundType category.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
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
}
