/*
 * Holds every instance of one prefab. `all` lists every instance the pool knows of, and `free`
 * lists the ones ready to hand out. `Take` moves an instance out of `free` and `Put` moves it
 * back. Both lists drop destroyed objects before they are used. The constructor creates `size`
 * inactive instances under a new holder child, and `ReInit` destroys spare free instances until
 * the total is back at that size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    // The instances of one prefab, kept under a child of the parent named after the prefab's pool id.
    public class CResourcesPool
    {
        private readonly GameObject prefab;
        private readonly int size;
        private readonly Transform holder;
        private readonly List<GameObject> all = new List<GameObject>();
        private readonly List<GameObject> free = new List<GameObject>();

        public CResourcesPool(GameObject pPrefab, int pSize, Transform pParent)
        {
            this.prefab = pPrefab;
            this.size = pSize;
            CPoolIdBase poolId = pPrefab.GetComponent<CPoolIdBase>();
            // The holder name is either the id digits or the prefab name, and `GetPoolHolder`
            // finds holders by that name.
            this.holder = new GameObject(poolId != null ? poolId.GetId().ToString() : pPrefab.name).transform;
            this.holder.SetParent(pParent, false);

            for (int i = 0; i < pSize; i++)
            {
                this.free.Add(this.Create());
            }
        }

        public int GetAllObjectsCount()
        {
            // Destroyed Unity objects compare equal to null, so this drops them.
            this.all.RemoveAll(go => go == null);
            return this.all.Count;
        }

        public void ReInit()
        {
            this.free.RemoveAll(go => go == null);
            // Only free instances are destroyed. For example, with size 5, 8 instances in total
            // and 2 free, both free ones are destroyed and 6 remain.
            while (this.GetAllObjectsCount() > this.size && this.free.Count > 0)
            {
                GameObject go = this.free[this.free.Count - 1];
                this.free.RemoveAt(this.free.Count - 1);
                this.all.Remove(go);
                Object.Destroy(go);
            }
        }

        public GameObject Take(bool pSetActive, bool pForceNew)
        {
            this.free.RemoveAll(go => go == null);
            GameObject obj;
            // The pool grows past `size` when it is empty or a new instance is forced; the new
            // instance is added to `all` by `Create`.
            if (pForceNew || this.free.Count == 0)
            {
                obj = this.Create();
            }
            else
            {
                // Taking from the front while `Put` appends to the back hands out the longest-idle
                // instance first.
                obj = this.free[0];
                this.free.RemoveAt(0);
            }

            if (pSetActive)
            {
                // When `pSetActive` is false the object stays inactive, since `Create` and `Put`
                // deactivate it, and the caller must activate it.
                obj.SetActive(true);
            }

            foreach (IPoolable poolable in obj.GetComponents<IPoolable>())
            {
                poolable.OnGetFromPool();
            }

            return obj;
        }

        public void Put(GameObject pObject, bool pReparent)
        {
            // An object that is already free is not returned twice, so the return callbacks do not
            // run again.
            if (this.free.Contains(pObject))
            {
                return;
            }

            pObject.SetActive(false);
            if (pReparent)
            {
                pObject.transform.SetParent(this.holder, false);
            }

            foreach (IPoolable poolable in pObject.GetComponents<IPoolable>())
            {
                poolable.OnReturnToPool();
            }

            // Objects not created here are adopted into the pool.
            if (!this.all.Contains(pObject))
            {
                this.all.Add(pObject);
            }

            this.free.Add(pObject);
        }

        public void ReturnAll()
        {
            // Free objects fall to `Put`'s early exit, so only instances in use get
            // `OnReturnToPool`.
            foreach (GameObject go in this.all.ToArray())
            {
                if (go != null)
                {
                    this.Put(go, true);
                }
            }
        }

        private GameObject Create()
        {
            GameObject obj = Object.Instantiate(this.prefab, this.holder);
            // The instance is inactive before its init callbacks run.
            obj.SetActive(false);
            this.all.Add(obj);

            foreach (IPoolable poolable in obj.GetComponents<IPoolable>())
            {
                poolable.OnPoolInit();
            }

            return obj;
        }
    }
}
