using UnityEngine;

/// <summary>
/// Move is called for each position from the server, UpdateMovement every frame.
/// </summary>
public interface INetworkMovementStrategy
{
    void Move(Vector3 position);
    void UpdateMovement();
}
