// Stand-in for PoolManager's PrefabPool: the instances of one prefab in a SpawnPool, with preload and instance limit.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;    // culling is not reproduced: despawned instances are kept
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;

        internal SpawnPool spawnPool;
        readonly List<Transform> spawned = new List<Transform>();    // oldest first
        readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        int TotalCount => spawned.Count + despawned.Count;

        internal void Preload()
        {
            Prune();
            int target = limitInstances ? Mathf.Min(preloadAmount, limitAmount) : preloadAmount;
            while (TotalCount < target)
                despawned.Add(NewInstance(spawnPool.transform.position, spawnPool.transform.rotation, spawnPool.transform));
        }

        internal Transform SpawnInstance(Vector3 pos, Quaternion rot, Transform parent)
        {
            Prune();
            Transform inst;
            if (despawned.Count > 0)
            {
                inst = despawned[0];
                despawned.RemoveAt(0);
                Place(inst, pos, rot, parent);
            }
            else if (limitInstances && TotalCount >= limitAmount)
            {
                if (!limitFIFO || spawned.Count == 0)
                {
                    Debug.LogWarning("SpawnPool " + spawnPool.poolName + ": limit of " + limitAmount + " " + prefab.name + " reached");
                    return null;
                }
                // FIFO: the oldest active instance is despawned and spawned again here.
                inst = spawned[0];
                spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
                Place(inst, pos, rot, parent);
            }
            else
            {
                inst = NewInstance(pos, rot, parent);
            }
            spawned.Add(inst);
            // No OnSpawned message is broadcast to the instance here, unlike PoolManager, which
            // sends one to each spawned instance.
            inst.gameObject.SetActive(true);
            return inst;
        }

        internal bool DespawnInstance(Transform inst)
        {
            if (despawned.Contains(inst)) return true;
            if (!spawned.Remove(inst)) return false;
            // No OnDespawned message is broadcast either, unlike PoolManager, which sends one on
            // each despawn.
            inst.gameObject.SetActive(false);
            inst.SetParent(spawnPool.transform);
            despawned.Add(inst);
            return true;
        }

        // An inactive copy of the prefab, named like it (no "(Clone)"), placed and parented.
        Transform NewInstance(Vector3 pos, Quaternion rot, Transform parent)
        {
            var prefabObj = prefab.gameObject;
            bool wasActive = prefabObj.activeSelf;
            if (wasActive) prefabObj.SetActive(false);
            GameObject obj;
            try { obj = (GameObject)Object.Instantiate(prefabObj, pos, rot, parent); }
            finally { if (wasActive) prefabObj.SetActive(true); }
            obj.name = prefab.name;
            return obj.transform;
        }

        void Place(Transform inst, Vector3 pos, Quaternion rot, Transform parent)
        {
            inst.SetParent(parent, false);
            inst.localScale = prefab.localScale;
            inst.position = pos;
            inst.rotation = rot;
        }

        void Prune()
        {
            spawned.RemoveAll(t => t == null);
            despawned.RemoveAll(t => t == null);
        }
    }
}
