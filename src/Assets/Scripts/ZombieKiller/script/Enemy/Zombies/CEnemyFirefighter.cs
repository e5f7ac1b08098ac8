/*
 * Firefighter zombie that adds nothing to the shared CEnemyBase behaviour.
 */
namespace ZombieKiller
{
	public class CEnemyFirefighter : CEnemyBase
	{
	}
}
