// Stand-in for PoolManager's SpawnPool: a pool object in the scene that spawns its prefabs by name, reusing despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        internal string registeredName;

        readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        // Registers the prefab under its name and preloads its inactive instances.
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabPool == null || prefabPool.prefab == null) { Debug.LogError("SpawnPool " + poolName + ": prefab pool without a prefab"); return; }
            string key = prefabPool.prefab.name;
            if (prefabPools.ContainsKey(key)) { Debug.LogWarning("SpawnPool " + poolName + ": already has a prefab pool for " + key); return; }
            prefabPool.spawnPool = this;
            prefabPools[key] = prefabPool;
            prefabPool.Preload();
        }

        public Transform Spawn(string prefabName) => Spawn(prefabName, Vector3.zero, Quaternion.identity, transform);

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) => Spawn(prefabName, pos, rot, transform);

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (prefabName == null || !prefabPools.TryGetValue(prefabName, out var prefabPool))
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named '" + prefabName + "' in this pool");
                return null;
            }
            return prefabPool.SpawnInstance(pos, rot, parent);
        }

        // Deactivates the instance and keeps it, under the pool, for the next Spawn of its prefab.
        public void Despawn(Transform instance)
        {
            if (instance == null) { Debug.LogError("SpawnPool " + poolName + ": cannot despawn a null instance"); return; }
            foreach (var prefabPool in prefabPools.Values)
                if (prefabPool.DespawnInstance(instance)) return;
            Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " is not an instance spawned by this pool");
        }
    }
}
