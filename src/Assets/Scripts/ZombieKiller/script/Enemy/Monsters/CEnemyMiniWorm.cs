/*
 * Mini worm enemy whose movement state follows OnMove: values below 0.5 pass true to ChangeState.
 */
namespace ZombieKiller
{
	public class CEnemyMiniWorm : CEnemyBase
	{
		protected override void OnAfterActivateAction()
		{
			movementController.ChangeState(false, 0.5f);
		}

		public override void OnMove(float pValue)
		{
			movementController.ChangeState(pValue < 0.5f, 0.5f);
		}
	}
}
