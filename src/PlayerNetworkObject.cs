using UnityEngine;

/// <summary>
/// Prefab component of the local player's character; the isometric camera follows it.
/// </summary>
public class PlayerNetworkObject : CharacterNetworkObject
{
    void Start()
    {
        var isometricCamera = Camera.main.GetComponent<IsometricCamera>();
        if (isometricCamera != null)
        {
            isometricCamera.SetTarget(transform);
        }
    }
}
