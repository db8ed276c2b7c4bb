/*
 * Base for movement back ends. Subclasses decide what ApplyMove's vector means (a direction or a
 * target), and ApplyMoveImmidiate sets the position directly.
 */
using UnityEngine;

public abstract class Movement : MonoBehaviour
{
    public abstract void ApplyMove(Vector3 position);

    public abstract void ApplyRotation(Vector3 rotation);

    public void ApplyMoveImmidiate(Vector3 position)
    {
        transform.position = position;
    }
}
