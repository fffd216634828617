// Stand-in for PathologicalGames PoolManager's SpawnPoolsDict: the live SpawnPools by name (PoolManager.Pools).
// Asking for a name no pool has is a KeyNotFoundException, as with any dictionary: the scene must hold the pool
// (a GameObject carrying a SpawnPool), or Create(name) makes one.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(key, out pool) && pool != null) return pool;
                throw new KeyNotFoundException("No SpawnPool named \"" + key + "\" (the scene must hold one, or call PoolManager.Pools.Create)");
            }
        }

        public bool ContainsKey(string poolName)
        {
            SpawnPool pool;
            return pools.TryGetValue(poolName, out pool) && pool != null;
        }

        /// <summary>A new GameObject named poolName carrying a SpawnPool, registered under that name.</summary>
        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName);
            SpawnPool pool = go.AddComponent<SpawnPool>();
            if (pool.poolName != poolName)
            {
                Unregister(pool);
                pool.poolName = poolName;
                Register(pool);
            }
            return pool;
        }

        internal void Register(SpawnPool pool)
        {
            SpawnPool old;
            if (pools.TryGetValue(pool.poolName, out old) && old != null && old != pool)
            {
                Debug.LogWarning("A SpawnPool named " + pool.poolName + " already exists; the new one is not registered");
                return;
            }
            pools[pool.poolName] = pool;
        }

        internal void Unregister(SpawnPool pool)
        {
            SpawnPool old;
            if (pools.TryGetValue(pool.poolName, out old) && (object)old == pool) pools.Remove(pool.poolName);
        }
    }
}
