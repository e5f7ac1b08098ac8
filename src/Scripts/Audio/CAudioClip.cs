/*
 * Shared base for the game's clip assets. It ties each clip to the CZombieKiller singleton's sound
 * manager and exposes the chosen ECustomCurveId as an integer.
 */
using UnityEngine;
using SolvoTix;
using SolvoTix.Audio;

namespace ZombieKiller
{
    public abstract class CAudioClip : CAudioClipBase
    {
        [SerializeField]
        ECustomCurveId id;

        protected override CSoundManagerBase GetManager()
        {
            return CSingleton<CZombieKiller>.Instance.soundManager;
        }

        protected override int GetCustomCurveId()
        {
            return (int)id;
        }
    }
}
