// Stand-in for Path-o-logical PoolManager (PathologicalGames): named spawn pools that reuse instances.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            EngineHooks.Reset += Pools.Clear;
            EngineHooks.Reset += SpawnPool.ClearPendingDespawns;
            EngineHooks.Update += SpawnPool.RunPendingDespawns;
        }
    }

    /// <summary>The pools by name, as registered by the SpawnPool components.</summary>
    public class SpawnPoolsDict : IEnumerable<KeyValuePair<string, SpawnPool>>
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (!pools.TryGetValue(key, out SpawnPool pool))
                    throw new KeyNotFoundException("A pool with the name '" + key + "' does not exist");
                return pool;
            }
        }

        public int Count { get { return pools.Count; } }
        public bool ContainsKey(string poolName) { return pools.ContainsKey(poolName); }
        public bool TryGetValue(string poolName, out SpawnPool spawnPool) { return pools.TryGetValue(poolName, out spawnPool); }

        internal void Add(SpawnPool pool)
        {
            if (pools.ContainsKey(pool.poolName))
                Debug.LogWarning("PoolManager: a pool named '" + pool.poolName + "' is already registered; replacing it");
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            if (pool.poolName != null && pools.TryGetValue(pool.poolName, out SpawnPool current) && ReferenceEquals(current, pool))
                pools.Remove(pool.poolName);
        }

        internal void Clear() { pools.Clear(); }

        public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator() { return pools.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        [NonSerialized] readonly List<Transform> spawned = new List<Transform>();
        [NonSerialized] readonly Dictionary<Transform, List<Transform>> despawnedByPrefab = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);
        [NonSerialized] readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);

        struct PendingDespawn { public SpawnPool pool; public Transform instance; public float dueTime; }
        static readonly List<PendingDespawn> pending = new List<PendingDespawn>();

        public Transform group { get { return transform; } }

        /// <summary>Instances of this pool that are currently spawned.</summary>
        public int Count
        {
            get
            {
                spawned.RemoveAll(t => t == null);
                return spawned.Count;
            }
        }

        void Awake()
        {
            // An empty poolName takes the object's name unchanged in this stub, while PoolManager
            // also strips "Pool" and "(Clone)" from that name.
            if (string.IsNullOrEmpty(poolName))
                poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity, null); }
        public Transform Spawn(Transform prefab, Transform parent) { return Spawn(prefab, Vector3.zero, Quaternion.identity, parent); }
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity, null); }
        public Transform Spawn(GameObject prefab, Transform parent) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity, parent); }
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot, null); }
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(prefab.transform, pos, rot, parent); }

        /// <summary>
        /// Every free instance is reused, and new ones are made without bound; unlike PoolManager's
        /// per-prefab pools, this stub has no preloading, instance limit or culling.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform inst = null;
            if (despawnedByPrefab.TryGetValue(prefab, out List<Transform> free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    inst = free[0];
                    free.RemoveAt(0);
                }
            }

            if (inst == null)
            {
                int number = 1;
                foreach (var pair in prefabOf)
                    if (ReferenceEquals(pair.Value, prefab)) number++;
                inst = Object.Instantiate(prefab, pos, rot);
                inst.name = prefab.name + number.ToString("000");
                prefabOf[inst] = prefab;
            }
            else
            {
                inst.position = pos;
                inst.rotation = rot;
            }

            inst.parent = parent != null ? parent : transform;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            int index = spawned.FindIndex(t => ReferenceEquals(t, instance));
            if (index < 0 || instance == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool, nothing despawned");
                return;
            }
            spawned.RemoveAt(index);

            Transform prefab = prefabOf[instance];
            if (!despawnedByPrefab.TryGetValue(prefab, out List<Transform> free))
                despawnedByPrefab[prefab] = free = new List<Transform>();
            free.Add(instance);

            instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            if (instance.parent != transform)
                instance.parent = transform;
        }

        /// <summary>Despawns the instance after the given seconds of game time.</summary>
        public void Despawn(Transform instance, float seconds)
        {
            pending.Add(new PendingDespawn { pool = this, instance = instance, dueTime = Time.time + seconds });
        }

        public void DespawnAll()
        {
            foreach (Transform inst in spawned.ToArray())
                if (inst != null) Despawn(inst);
            spawned.RemoveAll(t => t == null);
        }

        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.Exists(t => ReferenceEquals(t, instance));
        }

        /// <summary>Whether the instance belongs to this pool and is currently spawned.</summary>
        public bool CheckInstance(Transform instance) { return IsSpawned(instance); }

        internal static void RunPendingDespawns()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                PendingDespawn p = pending[i];
                if (Time.time < p.dueTime) continue;
                pending.RemoveAt(i--);
                if (p.pool != null && p.pool.IsSpawned(p.instance))
                    p.pool.Despawn(p.instance);
            }
        }

        internal static void ClearPendingDespawns() { pending.Clear(); }
    }
}
