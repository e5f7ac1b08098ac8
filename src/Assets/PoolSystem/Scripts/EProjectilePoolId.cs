namespace ZombieKiller
{
    public enum EProjectilePoolId
    {
        TracerImpactSphere = (int)EProjectile.Base
    }
}
