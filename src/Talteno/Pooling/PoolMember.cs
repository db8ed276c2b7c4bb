using UnityEngine;

namespace Talteno.Pooling
{
    /// <summary>
    /// Put on each copy by its Pool, so the copy can give itself back.
    /// </summary>
    public class PoolMember : MonoBehaviour
    {
        [System.NonSerialized] public Pool pool;

        /// <summary>
        /// Without a pool (a copy not made by one) it is only deactivated.
        /// </summary>
        public void ReturnToPool()
        {
            if (pool != null)
            {
                pool.Remove(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
