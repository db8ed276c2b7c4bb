using UnityEngine;

/// <summary>
/// The counter widget of InGameBar.
/// </summary>
public class Counter : MonoBehaviour
{
}
