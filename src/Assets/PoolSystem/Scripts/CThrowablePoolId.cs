/*
 * Gives a pooled throwable prefab its int pool id from the serialized EThrowable value and routes
 * it to the manager's throwables controller; GRENADE exposes one id.
 */
namespace ZombieKiller
{
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CThrowablePoolId : CPoolIdBase
{
    public const int GRENADE = (int)EThrowable.Grenade;

    [SerializeField]
    private EThrowable poolId;

    public override int GetId()
    {
        return poolId.GetHashCode();
    }

    public override CPoolControllerBase GetPoolController()
    {
        return CSingleton<CZombieKiller>.Instance.poolManager.Throwables;
    }
}
}
