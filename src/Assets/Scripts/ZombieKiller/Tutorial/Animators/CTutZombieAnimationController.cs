/*
 * Switches the tutorial zombie's Animator between a dead state and a risen state. The dead state
 * is set first in Start and can be set again on demand. The zombie can also be made to walk or to
 * play a one-shot attack trigger.
 */
using UnityEngine;

public class CTutZombieAnimationController : MonoBehaviour
{
    [SerializeField] private Animator TutZombieAnimator;

    private void Start()
    {
        TutZombieAnimator.SetBool("Dead", true);

    }

    void animation_StartWalking()
    {
        // Speed is only ever raised here; no method lowers it.
        TutZombieAnimator.SetFloat("Speed", 1f);
    }

    void animation_Death()
    {
        TutZombieAnimator.SetBool("Dead", true);
    }

    void animation_Getup()
    {
       TutZombieAnimator.SetBool("Dead", false);
    }
    
    void animation_Attack()
    {
        TutZombieAnimator.SetTrigger("Attack");
    }

    void Update()
    {
        
    }
}
