/*
 * Surgery zombie with no overrides, relying entirely on CEnemyBase behaviour.
 */
namespace ZombieKiller
{
	public class CEnemySurgery : CEnemyBase
	{
	}
}
