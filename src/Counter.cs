using UnityEngine;

/// <summary>
/// The counter widget of InGameBar; the code only holds a reference to it.
/// </summary>
public class Counter : MonoBehaviour
{
}
