/*
 * Extends the base pool controller with per-prefab pool creation and a usage record that destroys
 * pools not requested for several games. InitComponents walks the inspector prefab array and
 * creates a CResourcesPool in poolDatabase for each selected id. If the id already has a pool that
 * has grown beyond three times its configured size, it re-initialises that pool instead. It then
 * updates pooledComponents, and an empty id list selects every prefab. The usage record is state
 * shared across calls: each new game ages every tracked id and destroys the pools of ids past the
 * manager's durability.
 */
namespace ZombieKiller
{
using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class CPoolController : CPoolControllerBase
{
    /// <summary>
    /// Ids requested by earlier InitComponents calls, with their unused-game counters; looked up by
    /// id only.
    /// </summary>
    private List<CPoolComponent> pooledComponents = new List<CPoolComponent>();

    public override void Init()
    {
        // With an empty list every prefab gets a pool and no id is added to the usage record,
        // while every already recorded id counts as unused this game.
        this.InitComponents(new List<int>(), pIsNewGame: true);
    }

    public void InitComponents(List<int> pComponentsToPool, bool pIsNewGame = true)
    {
        for (int i = 0; i < this.prefabs.Length; i++)
        {
            CPoolIdBase pPoolIdComponent = this.prefabs[i].GetComponent<CPoolIdBase>();

            // A prefab is handled when no filter is given or its id is in the requested list.
            if (pComponentsToPool.Count == 0 ||
                pComponentsToPool.Contains(pPoolIdComponent.GetId()))
            {
                int poolSize = 0;
                int poolId = 0;

                if (pPoolIdComponent)
                {
                    poolSize = pPoolIdComponent.GetPoolSize();
                    poolId = pPoolIdComponent.GetId();

                    // Id 0 is treated as unset: such a prefab gets no pool, and only an error is
                    // logged.
                    if (poolId == 0)
                    {
                        Debug.LogError("Na prefabu " + prefabs[i].name + " je id 0!");
                    }
                }
                else
                {
                    Debug.LogError("Prefab " + prefabs[i].name + " nemá komponentu nesoucí id poolu!");
                }

                // New id: create its pool under the shared holder with the size configured on the
                // prefab.
                if (poolId != 0 && !this.poolDatabase.ContainsKey(poolId))
                {
                    this.poolDatabase.Add(poolId, new CResourcesPool(prefabs[i], poolSize, poolHolder));
                }
                else
                {
                    // Existing id: reuse its pool, but re-initialise it when it holds more than
                    // three times the configured size, e.g. size 10 with 31 objects.
                    this.poolDatabase.TryGetValue(poolId, out CResourcesPool poolHolder);

                    if (poolHolder != null)
                    {
                        if (this.poolDatabase.ContainsKey(poolId) && poolHolder.GetAllObjectsCount() > 3 * poolSize)
                        {
                            poolHolder.ReInit();
                        }
                    }
                    else
                    {
                        Debug.LogError(poolId + " not found in pool!");
                    }
                }
            }
        }

        // Runs after pool creation so the usage record reflects this call's id list.
        this.AddPooledComponents(pComponentsToPool, pIsNewGame);
    }

    /// <summary>
    /// Creates the pool on demand for an id not yet pooled, without aging the usage record because
    /// pIsNewGame is false, then fetches the object from the manager's Enemies controller.
    /// </summary>
    public T TryGet<T>(int pIdentificator, bool pSetActive = true) where T : Component
    {
        CPoolManager poolManager = CSingleton<CZombieKiller>.Instance.poolManager;
        if (!IsInPool(pIdentificator))
        {
            Debug.LogError(pIdentificator + " chybí v Poolu! [Not error if spawn from CConfigDebug]");
            this.InitComponents(new List<int>() { pIdentificator }, pIsNewGame: false);
        }

        return poolManager.Enemies.Get<T>(pIdentificator, pSetActive);
    }

    /// <summary>
    /// The holder's children are per-id containers and their children are the pooled objects, so
    /// this returns every object two levels down, passing false to the base Return.
    /// </summary>
    public void ReturnAllPooledComponents()
    {
        for (int i = 0; i < this.poolHolder.childCount; i++)
        {
            for (int j = 0; j < this.poolHolder.GetChild(i).childCount; j++)
            {
                CPoolIdBase pPoolIdComponent = this.poolHolder.GetChild(i).GetChild(j).GetComponent<CPoolIdBase>();
                this.Return(pPoolIdComponent, false);
            }
        }
    }

    /// <summary>
    /// Looks up the per-id container, a child of the holder named by the id's string form. It falls
    /// back to the holder itself for id 0, or when no such child exists, and logs an error in that
    /// second case.
    /// </summary>
    public Transform GetPoolHolder(int pPoolId = 0)
    {
        if (pPoolId != 0)
        {
            Transform poolHolder = this.poolHolder.Find(pPoolId.ToString());

            if (poolHolder != null)
            {
                return poolHolder;
            }
            else
            {
                Debug.LogError("Komponenta " + pPoolId + " špatně napoolovaná " + this.GetType());
            }
        }

        return this.poolHolder;
    }

    /// <summary>
    /// While IsInPool still reports the id, destroys the per-id container (the parent of a fetched
    /// object) and removes the id from poolDatabase, then drops the usage record; the temporary
    /// CPoolComponent matches by id alone.
    /// </summary>
    private void DestroyPooledComponents(int pComponent)
    {
        while (this.IsInPool(pComponent))
        {
            UnityEngine.Object.Destroy((this.Get<CPoolIdBase>(pComponent, pSetActive: false)).transform.parent.gameObject);
            poolDatabase.Remove(pComponent);
        }

        pooledComponents.Remove(new CPoolComponent(pComponent, 0));
    }

    /// <summary>
    /// On a new game each tracked id is aged: it is reset if it is in this call's list, incremented
    /// otherwise, and its pool is destroyed once it reaches durability. Then any listed id not yet
    /// tracked is added with the manager's durability; duplicates are skipped because Contains
    /// compares ids.
    /// </summary>
    private void AddPooledComponents(List<int> pComponentsToPool, bool pIsNewGame = true)
    {
        if (pIsNewGame)
        {
            for (int i = 0; i < pooledComponents.Count; i++)
            {
                var pooledComponent = pooledComponents[i];
                if (pooledComponent.RecordNewGame(pComponentsToPool.Contains(pooledComponent.id)))
                {
                    this.DestroyPooledComponents(pooledComponent.id);
                }
            }
        }

        foreach (var pComponentId in pComponentsToPool)
        {
            CPoolComponent poolComponent = new CPoolComponent(pComponentId, CSingleton<CZombieKiller>.Instance.poolManager.pooledComponentDurability);
            if (!pooledComponents.Contains(poolComponent))
            {
                pooledComponents.Add(poolComponent);
            }
        }
    }
}
}
