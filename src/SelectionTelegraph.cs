using Talteno.Pooling;
using UnityEngine;

/// <summary>
/// Marker under another player showing the progress of an effect on them. It follows
/// targetTransfrom and goes back to its pool (or hides) once that is gone.
/// </summary>
public class SelectionTelegraph : MonoBehaviour
{
    static readonly int FillID = Shader.PropertyToID("_Fill");

    public Transform targetTransfrom { get; set; }

    /// <summary>
    /// Fill of the marker's projectors, 0 to 1.
    /// </summary>
    public float progress
    {
        set
        {
            foreach (var projector in GetComponentsInChildren<Projector>())
            {
                if (projector.material != null)
                {
                    projector.material.SetFloat(FillID, value);
                }
            }
        }
    }

    /// <summary>
    /// Each character has its own look, a child named after the model. When there is one, it is
    /// shown and the other children are hidden.
    /// </summary>
    public void SetSelectionCharacter(string modelName)
    {
        Transform look = null;
        foreach (Transform child in transform)
        {
            if (child.name == modelName)
            {
                look = child;
            }
        }
        if (look == null)
        {
            return;
        }
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(child == look);
        }
    }

    void LateUpdate()
    {
        if (targetTransfrom == null)
        {
            var poolMember = GetComponent<PoolMember>();
            if (poolMember != null)
            {
                poolMember.ReturnToPool();
            }
            else
            {
                gameObject.SetActive(false);
            }
            return;
        }
        transform.position = targetTransfrom.position;
    }
}
