/*
 * Pool ids for projectiles; its only member reuses EProjectile.Base's value.
 */
namespace ZombieKiller
{
    public enum EProjectilePoolId
    {
        TracerImpactSphere = EProjectile.Base
    }
}
