// Stand-in for PathologicalGames PoolManager's SpawnPool: a working pool. Spawn reuses a despawned instance of the
// same prefab or Object.Instantiate's a new one, puts it under the pool's transform and activates it; Despawn
// deactivates the instance and keeps it under the pool for the next Spawn of its prefab. A pool registers itself in
// PoolManager.Pools under poolName (default: its GameObject's name) when it wakes and leaves when destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;

        // prefab -> its instances that wait for reuse; instance -> the prefab it came from (null: not made here)
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
        readonly HashSet<Transform> spawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Register(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Unregister(this);
        }

        /// <summary>An instance of prefab at the prefab's own position and rotation.</summary>
        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab.transform);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = TakeDespawned(prefab);
            if (inst == null)
            {
                inst = Object.Instantiate(prefab.gameObject).transform;
                prefabOf[inst] = prefab;
            }
            inst.SetParent(transform);
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        Transform TakeDespawned(Transform prefab)
        {
            List<Transform> waiting;
            if (!despawned.TryGetValue(prefab, out waiting)) return null;
            while (waiting.Count > 0)
            {
                Transform inst = waiting[waiting.Count - 1];
                waiting.RemoveAt(waiting.Count - 1);
                if (inst != null) return inst;          // a destroyed instance is dropped
                prefabOf.Remove(inst);
            }
            return null;
        }

        /// <summary>Deactivates instance and keeps it under the pool. One this pool did not make is hidden and kept
        /// the same way, but never handed out again.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null) return;
            if (!spawned.Remove(instance))
            {
                if (prefabOf.ContainsKey(instance)) return;        // already despawned
                Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
                prefabOf[instance] = null;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
            Transform prefab = prefabOf[instance];
            if (prefab == null) return;
            List<Transform> waiting;
            if (!despawned.TryGetValue(prefab, out waiting)) despawned[prefab] = waiting = new List<Transform>();
            waiting.Add(instance);
        }
    }
}
