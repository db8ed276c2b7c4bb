using Talteno.Pooling;
using UnityEngine;

public static class FXManager
{
    /// <summary>
    /// Takes an instance from the prefab's shared pool, places it and starts it. The effect is not
    /// the local player's and owns itself, so it stays where it was spawned.
    /// </summary>
    public static void Spawn(FXEffect prefab, Vector3 position, Quaternion rotation)
    {
        var effect = PoolManager.GetPool(prefab).Spawn<FXEffect>(position, rotation, true);
        effect.Initialize(false, effect.transform);
    }
}
