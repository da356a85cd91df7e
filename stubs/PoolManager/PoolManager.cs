// Stand-in for Path-o-logical Games' PoolManager: the registry of spawn pools, looked up by pool name.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    // The pools in the loaded scenes by poolName; a name with no live pool throws KeyNotFoundException.
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (poolName != null && pools.TryGetValue(poolName, out var pool) && pool != null) return pool;
                throw new KeyNotFoundException("PoolManager: no pool named '" + poolName + "'");
            }
        }

        internal bool ContainsKey(string poolName) => poolName != null && pools.TryGetValue(poolName, out var pool) && pool != null;

        internal void Add(SpawnPool pool)
        {
            if (ContainsKey(pool.poolName)) { UnityEngine.Debug.LogError("PoolManager: a pool named '" + pool.poolName + "' already exists"); return; }
            pools[pool.poolName] = pool;
            pool.registeredName = pool.poolName;
        }

        internal void Remove(SpawnPool pool)
        {
            string key = pool.registeredName;
            if (key != null && pools.TryGetValue(key, out var p) && ReferenceEquals(p, pool)) pools.Remove(key);
        }
    }
}
