/*
 * Identifies a pooled blood prefab by its serialized EBlood value and sends it to the manager's
 * blood controller; the constants expose selected EBlood values as int pool ids.
 */
namespace ZombieKiller
{
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CBloodPoolId : CPoolIdBase
{
    public const int Pool0 = (int)EBlood.Swipe, HugeBloodPatch = (int)EBlood.DeathBoss, StreamBlood = (int)EBlood.BodyPlayer, FlyBlood = (int)EBlood.HeadshotPlayer;

    [SerializeField]
    private EBlood poolId;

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
