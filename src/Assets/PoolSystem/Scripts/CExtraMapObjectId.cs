/*
 * Gives an extra map object prefab its int pool id from the serialized EExtraMapObjectId value,
 * returns the manager's Blood controller as its controller, and exposes one id as the RatHole
 * constant.
 */
namespace ZombieKiller
{
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CExtraMapObjectId : CPoolIdBase
{
    public const int RatHole = (int)EExtraMapObjectId.DigoutDirt;

    [UnityEngine.SerializeField]
    private EExtraMapObjectId poolId;

    public override int GetId()
    {
        return poolId.GetHashCode();
    }

    public override CPoolControllerBase GetPoolController()
    {
        return CSingleton<CZombieKiller>.Instance.poolManager.Blood;
    }
}
}
