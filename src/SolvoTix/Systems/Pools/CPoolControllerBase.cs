/*
 * Object pooling by integer id. Pooled prefabs carry a `CPoolIdBase`, which gives their id and
 * their preferred pool size. A controller subclass fills `poolDatabase` with one `CResourcesPool`
 * per id in its `Init`. `Get` takes an instance from the pool for an id. `Return` reads the id
 * from the object's `CPoolIdBase` and hands the object back to the matching pool. `IPoolable`
 * components on the instances are told when they are created, taken and returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// `CResourcesPool` calls `OnPoolInit` once when it creates each instance, `OnGetFromPool` on
    /// every take and `OnReturnToPool` on every put.
    /// </summary>
    public interface IPoolable
    {
        void OnPoolInit();
        void OnReturnToPool();
        void OnGetFromPool();
    }

    /// <summary>
    /// `Return` looks for this component only on the object's root, and the pool names its holder
    /// after `GetId`.
    /// </summary>
    public abstract class CPoolIdBase : MonoBehaviour
    {
        [SerializeField]
        protected int poolSize = 1;

        public abstract int GetId();

        public abstract CPoolControllerBase GetPoolController();

        public int GetPoolSize()
        {
            return this.poolSize;
        }
    }

    // A group of pools, one per id, each under its own child of poolHolder named after the id.
    [Serializable]
    public abstract class CPoolControllerBase
    {
        [SerializeField]
        protected GameObject[] prefabs = new GameObject[0];

        [SerializeField]
        protected Transform poolHolder;

        /// <summary>
        /// This stays empty until a subclass `Init` fills it; before that, `Get` logs an error and
        /// returns null.
        /// </summary>
        protected Dictionary<int, CResourcesPool> poolDatabase = new Dictionary<int, CResourcesPool>();

        public abstract void Init();

        public bool IsInPool(int pId)
        {
            return this.poolDatabase.ContainsKey(pId);
        }

        public T Get<T>(int pId, bool pSetActive = true, bool forceInstantiateNew = false) where T : Component
        {
            if (!this.poolDatabase.TryGetValue(pId, out CResourcesPool pool))
            {
                Debug.LogError(pId + " is not pooled in " + this.GetType());
                return null;
            }

            // `T` must be on the prefab's root object, because `GetComponent` does not search
            // children.
            return pool.Take(pSetActive, forceInstantiateNew).GetComponent<T>();
        }

        public Component Get(int pId, bool pSetActive = true)
        {
            return this.Get<Transform>(pId, pSetActive);
        }

        // pReparent: put the object back under its pool holder (false when it already is there).
        public void Return(GameObject pObject, bool pReparent = true)
        {
            if (pObject == null)
            {
                return;
            }

            // An object without a `CPoolIdBase` on its root is ignored without a message.
            this.Return(pObject.GetComponent<CPoolIdBase>(), pReparent);
        }

        public void Return(CPoolIdBase pPoolId, bool pReparent = true)
        {
            if (pPoolId == null)
            {
                return;
            }

            if (this.poolDatabase.TryGetValue(pPoolId.GetId(), out CResourcesPool pool))
            {
                pool.Put(pPoolId.gameObject, pReparent);
            }
            else
            {
                Debug.LogError(pPoolId.name + " (" + pPoolId.GetId() + ") is not pooled in " + this.GetType());
            }
        }

        public void Reset()
        {
            foreach (CResourcesPool pool in this.poolDatabase.Values)
            {
                pool.ReturnAll();
            }
        }

        public Transform GetPoolHolder(Enum pPoolId)
        {
            // This searches for a child named after the enum's integer value; for example, a
            // member with value 7 looks up "7". If no such child exists, the holder itself is
            // returned.
            Transform holder = this.poolHolder.Find(Convert.ToInt32(pPoolId).ToString());
            return holder != null ? holder : this.poolHolder;
        }
    }
}
