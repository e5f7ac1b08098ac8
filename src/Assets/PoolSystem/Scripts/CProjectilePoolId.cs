/*
 * Gives a pooled projectile prefab its int pool id from the serialized EProjectile value and
 * routes it to the manager's projectile controller; Bullet exposes one id.
 */
namespace ZombieKiller
{
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CProjectilePoolId : CPoolIdBase
{
    public const int Bullet = (int)EProjectile.Base;

    [SerializeField]
    private EProjectile poolId;

    public override int GetId()
    {
        return poolId.GetHashCode();
    }

    public override CPoolControllerBase GetPoolController()
    {
        return CSingleton<CZombieKiller>.Instance.poolManager.Projectile;
    }
}
}
