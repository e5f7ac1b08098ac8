/*
 * Ambient loop clip asset. Its id is the chosen EGameAmbientSoundLoops value, and its category is
 * always the ambient-loop entry of ESoundType.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game ambient loop sounds")]
    public class CAmbientLoopSoundClips : CAudioClip
    {
        [SerializeField]
        EGameAmbientSoundLoops gameAmbientSoundLoopType;

        public override int GetId()
        {
            return (int)gameAmbientSoundLoopType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameAmbientSoundsLoop;
        }
    }
}
