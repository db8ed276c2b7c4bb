using UnityEngine;

/// <summary>
/// A world object registered by its world id. Destroy removes it from the scene.
/// </summary>
public interface INetworkObject
{
    Transform transform { get; }
    void Destroy();
}
