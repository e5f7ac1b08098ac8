using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class PlaySoundReloadOnStateZK : StateMachineBehaviour
    {

        [SerializeField, Tooltip("Povinne! Reloading sound for gun")]
        EGameReloadingSounds reloadingSoundsType;
        [SerializeField, Tooltip("Povinne! Play on Enter if true, on Exit if false")]
        private bool playOnStateEnter = true;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // None means no sound. playOnStateEnter picks Enter or Exit, so the sound plays once
            // per pass through the state.
            if (reloadingSoundsType != EGameReloadingSounds.None && playOnStateEnter)
            {
                // Plays through the sound manager's shared handle, not one on the animated object.
                CSingleton<CZombieKiller>.Instance.soundManager.audioHandle.PlaySound(reloadingSoundsType);
            }
        }
        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (reloadingSoundsType != EGameReloadingSounds.None && !playOnStateEnter)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.audioHandle.PlaySound(reloadingSoundsType);
            }
        }
    }
}
