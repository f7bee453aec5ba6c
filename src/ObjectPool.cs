/*
 * Reuses copies of prefabs through one pool per prefab, keyed by the prefab object itself, with
 * inactive copies held on a stack. CreatePoolWithParent must run for a prefab before its copies
 * are pooled. Spawn pops an idle copy or instantiates one and records in spawned which prefab it
 * came from. Recycle looks up that record to deactivate the copy and push it back under the pool's
 * parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>Pools copies of a prefab: Spawn takes an idle copy (or makes one), Recycle puts it back.</summary>
    public static class ObjectPool
    {
        private class Pool
        {
            public Transform parent;
            public readonly Stack<GameObject> idle = new Stack<GameObject>();
        }

        private static readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();
        private static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

        public static void CreatePoolWithParent(this GameObject prefab, int initialPoolSize, Transform parent)
        {
            // A repeat call for a prefab that is already pooled changes nothing, not even its
            // parent.
            if (prefab == null || pools.ContainsKey(prefab))
            {
                return;
            }
            Pool pool = new Pool { parent = parent };
            pools[prefab] = pool;
            for (int i = 0; i < initialPoolSize; i++)
            {
                GameObject obj = Object.Instantiate(prefab, parent);
                obj.SetActive(false);
                pool.idle.Push(obj);
            }
        }

        public static GameObject Spawn(this GameObject prefab)
        {
            if (prefab == null)
            {
                return null;
            }
            GameObject obj = null;
            Pool pool;
            if (pools.TryGetValue(prefab, out pool))
            {
                // Skips entries that compare equal to null, as Unity reports a destroyed
                // GameObject, until a live copy is found or the stack is empty.
                while (obj == null && pool.idle.Count > 0)
                {
                    obj = pool.idle.Pop();
                }
            }
            if (obj == null)
            {
                // Without a pool or an idle copy, a new unparented copy is made. It is still
                // recorded so Recycle can find its prefab.
                obj = Object.Instantiate(prefab);
            }
            spawned[obj] = prefab;
            obj.SetActive(true);
            return obj;
        }

        /// <summary>A copy not made by Spawn, or whose prefab has no pool, is destroyed.</summary>
        public static void Recycle(this GameObject obj)
        {
            GameObject prefab;
            Pool pool;
            if (spawned.TryGetValue(obj, out prefab) && pools.TryGetValue(prefab, out pool))
            {
                spawned.Remove(obj);
                obj.SetActive(false);
                obj.transform.SetParent(pool.parent, false);
                pool.idle.Push(obj);
                return;
            }
            spawned.Remove(obj);
            Object.Destroy(obj);
        }
    }
}
