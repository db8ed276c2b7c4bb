using Talteno.Pooling;
using UnityEngine;

/// <summary>
/// A world object spawned by the server from Resources/SpawnAssets, taken inactive from the
/// prefab's pool.
/// </summary>
public class NetworkAsset : MonoBehaviour, INetworkObject
{
    public int worldID;

    /// <summary>
    /// Spawn animation data, stored as received.
    /// </summary>
    public SpawnTweenDTO spawnTweenDTO;

    /// <summary>
    /// Places the asset and shows it.
    /// </summary>
    public void SetPositionData(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Back to the pool when pooled, otherwise destroyed.
    /// </summary>
    public void Destroy()
    {
        var poolMember = GetComponent<PoolMember>();
        if (poolMember != null)
        {
            poolMember.ReturnToPool();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
