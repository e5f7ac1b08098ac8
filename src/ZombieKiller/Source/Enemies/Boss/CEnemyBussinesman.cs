/*
 * Adds nothing to CEnemyBase, so this enemy runs on the base behaviour alone.
 */
namespace ZombieKiller
{
    public class CEnemyBussinesman : CEnemyBase
    {
    }
}
