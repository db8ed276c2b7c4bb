/*
 * Caches one Pool per prefab GameObject in a static dictionary and creates each pool on first
 * request, so every caller asking for the same prefab shares one pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talteno.Pooling
{
    /// <summary>
    /// One shared Pool per prefab, made on first request.
    /// </summary>
    public static class PoolManager
    {
        private static readonly Dictionary<GameObject, Pool> _pools = new Dictionary<GameObject, Pool>();

        public static Pool GetPool(Component prefab)
        {
            Pool pool;
            // Keyed by the GameObject, so two components of one prefab give the same pool.
            if (!_pools.TryGetValue(prefab.gameObject, out pool))
            {
                pool = new Pool(prefab.gameObject);
                _pools.Add(prefab.gameObject, pool);
            }
            return pool;
        }
    }
}
