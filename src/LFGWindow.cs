using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "looking for game" panel shown while queued; its cancel button leaves the queue.
/// </summary>
public class LFGWindow : MonoBehaviour
{
    public Button CancelButton;
}
