/*
 * A menu sound asset reports its chosen EMenuSound value as its integer id and always reports the
 * menu-sounds category.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Menu sound")]
    public class CMenuSoundClip : CAudioClip
    {
        [SerializeField] EMenuSound soundType;
        public override int GetId()
        {
            return (int) soundType;
        }

        public override int GetCategory()
        {
            return (int) ESoundType.CMenuSounds;
        }
    }
}
