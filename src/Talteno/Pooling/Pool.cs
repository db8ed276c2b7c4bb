using System.Collections.Generic;
using UnityEngine;

namespace Talteno.Pooling
{
    /// <summary>
    /// Reuses copies of one prefab: Spawn takes a returned copy or instantiates a new one (under
    /// parent), Remove deactivates a copy and keeps it for the next Spawn.
    /// </summary>
    public class Pool
    {
        private readonly GameObject _prefab;
        private readonly Transform _parent;
        private readonly Stack<GameObject> _free = new Stack<GameObject>();

        public Pool(GameObject prefab, Transform parent = null)
        {
            _prefab = prefab;
            _parent = parent;
        }

        public T Spawn<T>(bool active = true)
        {
            GameObject go = Take();
            go.SetActive(active);
            return go.GetComponent<T>();
        }

        public T Spawn<T>(Vector3 position)
        {
            return Spawn<T>(position, _prefab.transform.rotation, true);
        }

        /// <summary>
        /// Placed before it is activated, so OnEnable sees the new position.
        /// </summary>
        public T Spawn<T>(Vector3 position, Quaternion rotation, bool active)
        {
            GameObject go = Take();
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(active);
            return go.GetComponent<T>();
        }

        public void Remove(GameObject go)
        {
            go.SetActive(false);
            if (!_free.Contains(go))
            {
                _free.Push(go);
            }
        }

        /// <summary>
        /// Copies destroyed meanwhile (for example by a scene change) are skipped. A new copy gets a
        /// PoolMember pointing back here.
        /// </summary>
        private GameObject Take()
        {
            while (_free.Count > 0)
            {
                GameObject free = _free.Pop();
                if (free != null)
                {
                    return free;
                }
            }
            GameObject go = _parent != null ? Object.Instantiate(_prefab, _parent) : Object.Instantiate(_prefab);
            PoolMember member = go.GetComponent<PoolMember>();
            if (member == null)
            {
                member = go.AddComponent<PoolMember>();
            }
            member.pool = this;
            return go;
        }
    }
}
