/*
 * Environment sound clip asset. Its id is the chosen EGameEnvironmentSounds value, filed under the
 * environment category of ESoundType.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game environment sounds")]
    public class CGameEnvironmentSoundClip : CAudioClip
    {
        [SerializeField] EGameEnvironmentSounds gameEnvironmentSoundType;
        public override int GetId()
        {
            return (int)gameEnvironmentSoundType;
        }

        /// <summary>
        /// The category is fixed for the class; only the id differs between assets.
        /// </summary>
        public override int GetCategory()
        {
            return (int)ESoundType.CGameEnvironmentSoundSounds;
        }
    }
}
