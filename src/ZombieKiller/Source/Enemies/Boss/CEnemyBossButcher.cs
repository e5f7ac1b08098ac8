/*
 * Butcher boss choosing attack type -1 or 1 at random, each about half the time.
 */
namespace ZombieKiller
{
    using UnityEngine;

    public class CEnemyBossButcher : CEnemyBase
    {
        protected override void UseAttackType()
        {
            float rand = Random.Range(-1.0f, 1.0f);
            this.animatorController.SetAnimatorFloat("Attack_type", rand < 0.0f ? -1 : 1, 0f);
        }
    }
}
