/*
 * Bellhop enemy that picks attack type -1 or 1 at random, with even odds, on each attack; its
 * InitAction adds nothing.
 */
namespace ZombieKiller
{
    public class CEnemyBellhop : CEnemyBase
    {

        protected override void UseAttackType()
        {
            float random = UnityEngine.Random.Range(-1f, 1f);
            this.animatorController.SetAnimatorFloat("Attack_type", random < 0 ? -1 : 1);
        }

        protected override void InitAction()
        {
        }
    }
}
