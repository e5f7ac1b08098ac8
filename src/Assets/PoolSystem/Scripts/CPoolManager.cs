/*
 * Holds one pool controller per object category and hands them to the pool id components and to
 * game code. Init must run before use. It initialises every controller, the enemies controller
 * only for the wave types in the current level's map config. It then starts a coroutine that
 * returns objects to their pools after delays queued through ReturnToPoolInTime.
 * ReturnAllPooledComponents stops that coroutine and resets each controller.
 */
namespace ZombieKiller
{
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

public class CPoolManager : MonoBehaviour
{
    /// <summary>
    /// Tick of the delayed-return coroutine. A delay of 0.5 goes 0.5, 0.3, 0.1, -0.1 over three
    /// ticks, and the object is returned on the fourth, so returns land on tick boundaries after
    /// the requested time.
    /// </summary>
    private const float C_CHECK_RETURN_TO_POOL_INTERVAL = 0.2f;

    [SerializeField]
    private CPoolController blood = new CPoolController();

    [SerializeField]
    private CPoolController impact = new CPoolController();

    [SerializeField]
    private CPoolController projectiles = new CPoolController();

    [SerializeField]
    private CPoolController casingShells = new CPoolController();

    [SerializeField]
    private CPoolController enemies = new CPoolController();

    [SerializeField]
    private CPoolController interactiveObjects = new CPoolController();

    [SerializeField]
    private CPoolController throwables = new CPoolController();

    [SerializeField]
    private CPoolController extraMapObjects = new CPoolController();

    /// <summary>
    /// Number of unrequested new games in a row after which a controller destroys a pool;
    /// CPoolController reads it when it records ids.
    /// </summary>
    [SerializeField]
    public int pooledComponentDurability = 2;

    private Coroutine cachedReturnToPoolCoroutine;

    /// <summary>
    /// Pending delayed returns; the list is created in Init, so ReturnToPoolInTime needs Init to
    /// have run first.
    /// </summary>
    private List<CPooledItemWithTime> toPoolReturnableItems;

    public CPoolController Blood
    {
        get
        {
            return this.blood;
        }
    }

    public CPoolController Impact
    {
        get
        {
            return this.impact;
        }
    }

    public CPoolController Projectile
    {
        get
        {
            return this.projectiles;
        }
    }

    public CPoolController CasingShells
    {
        get
        {
            return this.casingShells;
        }
    }

    public CPoolController Enemies
    {
        get
        {
            return this.enemies;
        }
    }

    public CPoolController InteractiveObjects
    {
        get
        {
            return this.interactiveObjects;
        }
    }

    public CPoolController Throwables
    {
        get
        {
            return this.throwables;
        }
    }

    public CPoolController ExtraMapObjects
    {
        get
        {
            return this.extraMapObjects;
        }
    }

    public void Init()
    {
        this.blood.Init();

        this.impact.Init();

        this.projectiles.Init();

        this.casingShells.Init();

        // Enemies get pools only for this level's wave types. Passing pIsNewGame ages the usage
        // record, so enemy pools unused for pooledComponentDurability games are destroyed.
        this.enemies.InitComponents(CSingleton<CGameController>.Instance.enemyWaveController.GetMapConfigForActualLevel().GetEnemyWaveTypes(), pIsNewGame: true);

        this.interactiveObjects.Init();
        this.throwables.Init();
        this.extraMapObjects.Init();

        toPoolReturnableItems = new List<CPooledItemWithTime>();
        // The handle is kept so ReturnAllPooledComponents can stop this coroutine.
        cachedReturnToPoolCoroutine = StartCoroutine(ReturnToPoolCoroutine());
    }

    public void ReturnAllPooledComponents()
    {
        // Stops delayed returns; queued items stay in the list until the next Init replaces it.
        StopCoroutine(cachedReturnToPoolCoroutine);
        this.Blood.Reset();
        this.Impact.Reset();
        this.Projectile.Reset();
        this.CasingShells.Reset();
        this.Enemies.Reset();
        this.InteractiveObjects.Reset();
        this.Throwables.Reset();
        this.ExtraMapObjects.Reset();
    }

    public void ReturnToPoolInTime(CPoolControllerBase pPoolCBase, GameObject pObjectFromPool, float pTime)
    {
        CPooledItemWithTime pooledItem = new CPooledItemWithTime(pPoolCBase, pObjectFromPool, pTime);
        this.toPoolReturnableItems.Add(pooledItem);
    }

    /// <summary>
    /// Each tick lowers every positive delay and hands expired items to their controller's Return
    /// with true, removing them from the list.
    /// </summary>
    private IEnumerator ReturnToPoolCoroutine()
    {
        while (true)
        {
            for (int i = 0; i < toPoolReturnableItems.Count; i++)
            {
                if (toPoolReturnableItems[i].time > 0.0f)
                {
                    toPoolReturnableItems[i].time -= C_CHECK_RETURN_TO_POOL_INTERVAL;
                }
                else
                {
                    toPoolReturnableItems[i].poolCBase.Return(toPoolReturnableItems[i].obj, true);
                    toPoolReturnableItems.Remove(toPoolReturnableItems[i]);
                }
            }

            yield return new WaitForSeconds(C_CHECK_RETURN_TO_POOL_INTERVAL);
        }
    }

    /// <summary>
    /// One queued delayed return: the controller to return to, the object, and the remaining
    /// seconds, which the coroutine counts down.
    /// </summary>
    private class CPooledItemWithTime
    {
        public readonly CPoolControllerBase poolCBase;
        public readonly GameObject obj;
        public float time;

        public CPooledItemWithTime(CPoolControllerBase pPoolCBase, GameObject pObject, float pTime)
        {
            this.poolCBase = pPoolCBase;
            this.obj = pObject;
            this.time = pTime;
        }
    }
}
}
