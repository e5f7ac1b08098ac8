/*
 * Plain enemy that uses the CEnemyBase behavior unchanged, with no overrides.
 */
namespace ZombieKiller
{
	public class CEnemy : CEnemyBase
	{
	}
}
