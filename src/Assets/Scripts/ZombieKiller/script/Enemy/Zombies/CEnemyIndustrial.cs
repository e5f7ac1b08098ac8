/*
 * Industrial zombie that reuses CEnemyPrisoner's random attack type choice unchanged.
 */
namespace ZombieKiller
{
	public class CEnemyIndustrial : CEnemyPrisoner
	{
	}
}
