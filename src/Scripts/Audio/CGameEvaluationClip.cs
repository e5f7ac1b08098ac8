/*
 * Evaluation sound clip asset. Its id is the chosen EGameEvaluationSounds value, and its category
 * is the evaluation entry of ESoundType.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/Game evaluation sound")]
    public class CGameEvaluationClip : CAudioClip
    {
        [SerializeField] EGameEvaluationSounds soundsType;
        public override int GetId()
        {
            return (int)soundsType;
        }

        public override int GetCategory()
        {
            return (int)ESoundType.CGameEvaluationSounds;
        }
    }
}
