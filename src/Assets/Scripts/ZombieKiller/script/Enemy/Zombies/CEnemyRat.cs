/*
 * Rat zombie that always sets attack type 1 when attacking.
 */
namespace ZombieKiller
{
	public class CEnemyRat : CEnemyBase
	{
		protected override void UseAttackType()
		{
			animatorController.SetAnimatorFloat(ECharAnims.Attack_type, 1f, 0.5f);
		}
	}
}
