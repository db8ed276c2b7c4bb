// Stand-in for AutoGridLayout (a grid layout group of the UI), for running without Unity.
using UnityEngine;

/// <summary>
/// Grid layout settings for the children of its RectTransform. Nothing reads child positions back, so
/// the stand-in lays nothing out.
/// </summary>
public class AutoGridLayout : MonoBehaviour
{
    public int columnCount;
    public int rowCount;
    public Vector2 spacing;
    public RectOffset padding;
}
